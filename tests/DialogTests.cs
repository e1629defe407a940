/*
 * Drives the dialog that WordControl.ExportWordInside opens. Each test embeds items and sets
 * Word.OnDialog to a callback that gets the dialog form, ticks rows in its list views and clicks a
 * button. It then checks which items come back. A last test checks that a GEN_IFTAG record of char
 * pointers converts to an ITEM_TAG that embeds.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using BelveTo;
using Xunit;

namespace BelveTo.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Controls.Find with true also searches nested controls; indexing [0] throws when no
		/// control has the name, so a renamed control fails the test here.
		/// </summary>
		private static T Find<T>(Form f, string name) where T : Control
		{
			return (T)f.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// A setup item plus one text, one image and one table item, so the text, image and table
		/// lists each get one row and the chart list none, as 1, 1, 1, 0 expects.
		/// </summary>
		private static ImportCompareForm.ITEM_TAG[] Parts()
		{
			return new[] { Word.Item("SET", "Setup"), Word.Item("TXT", "Intro", " ", "Intro text"),
				Word.Item("IMG", "Picture", Word.Data("picture.png"), " ", 0, "Pic"), Word.Item("TBL", "Sales Table", Word.Data("sales.xml"), " ", 0, "Sales") };
		}

		[Fact]
		public void TheTickedRowComesBackAsItsItem()
		{
			using (Word w = new Word())
			{
				ImportCompareForm.ITEM_TAG[] parts = Parts();
				Assert.Equal(0, w.Embed(parts));
				int[] rows = null;
				w.OnDialog = f =>
				{
					rows = new[] { Find<ListView>(f, "Text_listView1").Items.Count, Find<ListView>(f, "Image_listView1").Items.Count,
						Find<ListView>(f, "Table_listView1").Items.Count, Find<ListView>(f, "Chart_listView1").Items.Count };
					Find<ListView>(f, "Table_listView1").Items[0].Checked = true;
					Find<Button>(f, "button1").PerformClick();
				};
				// Row counts are saved inside the callback and asserted afterwards, once the
				// dialog has closed and the call has returned.
				ImportCompareForm.ITEM_TAG[] back = WordControl.ExportWordInside(parts.Length, 0, parts);
				Assert.Equal(new[] { 1, 1, 1, 0 }, rows);
				ImportCompareForm.ITEM_TAG item = Assert.Single(back);
				Assert.Equal("TBL", item.sType);
				Assert.Equal("Report", item.sProductInfo);
				Assert.Equal("Sales Table", item.sExtInfo);

				// The same tick confirmed with button2 instead of button1 must give an empty
				// array.
				w.OnDialog = f =>
				{
					Find<ListView>(f, "Table_listView1").Items[0].Checked = true;
					Find<Button>(f, "button2").PerformClick();
				};
				Assert.Empty(WordControl.ExportWordInside(parts.Length, 0, parts));
			}
		}

		[Fact]
		public void ABookmarkWithoutAReceivedPartCannotBeTicked()
		{
			using (Word w = new Word())
			{
				ImportCompareForm.ITEM_TAG[] parts = Parts();
				w.Embed(parts);
				// A bookmark with no matching received part: the text list shows it, 2 rows in
				// all, but ticking every row still returns only Intro.
				w.Embed(Word.Item("TXT", "Orphan", " ", "no part"));
				int listed = 0;
				w.OnDialog = f =>
				{
					ListView texts = Find<ListView>(f, "Text_listView1");
					listed = texts.Items.Count;
					CheckBox all = Find<CheckBox>(f, "TextItem_checkBox1");
					// CheckBox has no public PerformClick, so its protected OnClick is called
					// through reflection to tick it as a user click would.
					typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(all, new object[] { EventArgs.Empty });
					Assert.True(all.Checked);
					Find<Button>(f, "button1").PerformClick();
				};
				ImportCompareForm.ITEM_TAG item = Assert.Single(WordControl.ExportWordInside(parts.Length, 0, parts));
				Assert.Equal(2, listed);
				Assert.Equal("Intro", item.sExtInfo);
			}
		}

		[Fact]
		public unsafe void ANativeRecordIsEmbedded()
		{
			using (Word w = new Word())
			{
				// fixed pins each string so its char pointer stays valid while the record converts
				// and embeds; the bookmark takes sExtInfo, From C, with the space as an
				// underscore.
				fixed (char* product = "Native", caption = "", type = "TXT", path = " ", ext = "From C", contents = "wide text", sExt = " ")
				{
					ImportCompareForm.GEN_IFTAG record = new ImportCompareForm.GEN_IFTAG { sProductInfo = product, sCaption = caption, sType = type,
						sFullPath = path, sExtInfo = ext, sContents = contents, iAppendFlag = 0, sExt = sExt };
					ImportCompareForm.ITEM_TAG item = record;
					Assert.Equal(0, w.Embed(item));
				}
				Assert.Equal("wide text", w.Mark("Native_TXT_From_C").Text);
			}
		}
	}
}
