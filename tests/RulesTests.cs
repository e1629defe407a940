/*
 * Tests pieces that need no Word: SetupParse reading a setup string into GEN_SETUP values,
 * MakeTableXml turning a table source file into XML with merged cells, and TC picking message
 * texts by language. The table tests write small source files of header and record counts, merge
 * units and Data cells, so each merge case can be traced cell by cell.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace BelveTo.Tests
{
	public class RulesTests
	{
		[Fact]
		public void SetupParseTakesEachPartOfTheSetupString()
		{
			// FAMILY writes spaces as *, so Times*New*Roman comes back as TIMES NEW ROMAN;
			// SHAPE=13421772 is 0xCCCCCC, which appears as #CCCCCC later.
			SetupParse setup = new SetupParse("[DRG_SETUP APPLYALL=FALSE][/DRG_SETUP]"
				+ "[DRG_TXT_PROPERTY FAMILY=Times*New*Roman SIZE=12 BOLD=TRUE ITALIC=TRUE UNDERLINE=1 COLOR=255 ALIGN=CENTER][/DRG_TXT_PROPERTY]"
				+ "[DRG_IMGCAP_PROPERTY POS=TOP][/DRG_IMGCAP_PROPERTY][DRG_TBLSTYLE_PROPERTY STYLE=3][/DRG_TBLSTYLE_PROPERTY]"
				+ "[DRG_TBLHEAD_PROPERTY SHAPE=13421772][/DRG_TBLHEAD_PROPERTY][DRG_FOOTER_PROPERTY REPEAT=FALSE][/DRG_FOOTER_PROPERTY]");

			Assert.False(setup.setupApplyAll);
			Assert.Equal(3, setup.tableStyle);
			WordControl.GEN_SETUP txt = setup.txtProperty;
			Assert.Equal("TIMES NEW ROMAN", txt.sFontName);
			Assert.Equal(12, txt.iSize);
			Assert.True(txt.bBold && txt.bItalic);
			Assert.Equal(1, txt.iUnderline);
			Assert.Equal(255, txt.iColor);
			Assert.Equal("CENTER", txt.sAlign);
			Assert.Equal("TOP", setup.imgCapProperty.sPos);
			Assert.Equal(13421772, setup.tblHeaderProperty.iShapeColor);
			Assert.False(setup.footerProperty.bRepeat);
			// what the string leaves out keeps its default
			Assert.Equal(-1, setup.tblCellProperty.iColor);
			Assert.True(setup.tblCapProperty.bRepeat);
			Assert.True(new SetupParse("[DRG_TXT_PROPERTY SIZE=9][/DRG_TXT_PROPERTY]").setupApplyAll);
			// a part with no attributes keeps the defaults
			Assert.Equal(-1, new SetupParse("[DRG_TXT_PROPERTY][/DRG_TXT_PROPERTY]").txtProperty.iColor);
		}

		[Fact]
		public void MakeTableXmlMergesHeaderAndRecordCells()
		{
			WordControl.GEN_SETUP head = new SetupParse("[DRG_TBLHEAD_PROPERTY FAMILY=Arial BOLD=TRUE SHAPE=13421772 ALIGN=CENTER][/DRG_TBLHEAD_PROPERTY]").tblHeaderProperty;
			WordControl.GEN_SETUP cell = new SetupParse("[DRG_TBLCELL_PROPERTY SIZE=9][/DRG_TBLCELL_PROPERTY]").tblCellProperty;
			XElement table = XElement.Load(new MakeTableXml(Word.Data("sales.xml"), " ").Src2Xml(head, cell));

			XElement header = table.Element("Header");
			Assert.Equal("1", (string)header.Attribute("HeaderRepeat"));
			XElement[] rows = header.Elements("HeaderRow").ToArray();
			Assert.Equal("#CCCCCC", (string)rows[0].Attribute("bgcolor"));
			Assert.Contains("font-family:'ARIAL'", (string)rows[0].Attribute("style"));
			Assert.Equal(new[] { "Region", "Sales" }, rows[0].Elements().Select(c => c.Value));
			// Region spans both header rows, so it carries MergeRow 2; Sales spans Q1 and Q2 with
			// MergeCol 2, and the second header row holds only Q1 and Q2, centred by the head
			// property.
			Assert.Equal("2", (string)rows[0].Elements().First().Attribute("MergeRow"));
			Assert.Equal("2", (string)rows[0].Elements().Last().Attribute("MergeCol"));
			Assert.Equal(new[] { "Q1", "Q2" }, rows[1].Elements().Select(c => c.Value));
			Assert.Equal("CENTER", (string)rows[1].Elements().First().Attribute("Align"));

			XElement[] records = table.Element("Records").Elements("Record").ToArray();
			Assert.Equal(3, records.Length);
			XElement bold = records[1].Elements().ElementAt(1);
			Assert.Equal("7", bold.Value);
			Assert.Equal("right", (string)bold.Attribute("Align"));
			Assert.Contains("font-weight:bold", (string)bold.Attribute("style"));
			// The last record row has two cells: Total, then 38 spanning the two quarter columns
			// with MergeColCount 2.
			Assert.Equal("2", (string)records[2].Elements().Last().Attribute("MergeColCount"));
			Assert.Equal(new[] { "Total", "38" }, records[2].Elements().Select(c => c.Value));
		}

		[Fact]
		public void MakeTableXmlRepeatsRecordMergesOnlyWhenAsked()
		{
			string file = Path.GetTempFileName();
			// Four record rows of two columns, and a row merge of 2 starting at row 1, column 1,
			// with six Data values.
			File.WriteAllText(file, "<Table><Header><HeaderRowCount>1</HeaderRowCount><HeaderColCount>2</HeaderColCount><Title>A</Title><Title>B</Title></Header>"
				+ "<Records><RecordRowCount>4</RecordRowCount><RecordColCount>2</RecordColCount><MergeRecord><MergeRowUnit><StartColNumber>1</StartColNumber>"
				+ "<StartRowNumber>1</StartRowNumber><MergeRowCount>2</MergeRowCount></MergeRowUnit></MergeRecord>"
				+ "<Data>g1</Data><Data>1</Data><Data>2</Data><Data>g2</Data><Data>3</Data><Data>4</Data></Records></Table>");
			WordControl.GEN_SETUP none = new SetupParse("").txtProperty;

			// With "1" the merge repeats every 2 rows: g1 covers rows 1 and 2, g2 rows 3 and 4, so
			// six cells and two of them with MergeRowCount 2.
			XElement repeated = XElement.Load(new MakeTableXml(file, "1").Src2Xml(none, none));
			Assert.Equal(2, repeated.Descendants("Data").Count(d => (string)d.Attribute("MergeRowCount") == "2"));
			Assert.Equal(new[] { "g1", "1", "2", "g2", "3", "4" }, repeated.Descendants("Data").Select(d => d.Value));

			// With "0" only rows 1 and 2 merge, so rows 3 and 4 take two cells each: 2 + 1 + 2 + 2
			// gives 7 Data elements, one more than the source holds.
			XElement once = XElement.Load(new MakeTableXml(file, "0").Src2Xml(none, none));
			Assert.Equal(1, once.Descendants("Data").Count(d => (string)d.Attribute("MergeRowCount") == "2"));
			Assert.Equal(7, once.Descendants("Data").Count());

			// a repeated row merge that the record rows do not fill twice, and a repeated column merge on the second row
			string records = "<Table><Header><HeaderRowCount>1</HeaderRowCount><HeaderColCount>2</HeaderColCount><Title>A</Title><Title>B</Title></Header><Records>";
			File.WriteAllText(file, records + "<RecordRowCount>3</RecordRowCount><RecordColCount>2</RecordColCount><MergeRecord><MergeRowUnit><StartColNumber>1</StartColNumber>"
				+ "<StartRowNumber>1</StartRowNumber><MergeRowCount>2</MergeRowCount></MergeRowUnit></MergeRecord><Data>g1</Data><Data>1</Data><Data>2</Data><Data>g2</Data><Data>3</Data></Records></Table>");
			// Three rows only: the repeated merge at row 3 has one row left, so its count is cut
			// to 1, giving MergeRowCount 2 and then 1.
			XElement cut = XElement.Load(new MakeTableXml(file, "1").Src2Xml(none, none));
			Assert.Equal(new[] { "g1", "1", "2", "g2", "3" }, cut.Descendants("Data").Select(d => d.Value));
			Assert.Equal(new[] { "2", "1" }, cut.Descendants("Data").Select(d => (string)d.Attribute("MergeRowCount")).Where(c => c != null));
			File.WriteAllText(file, records + "<RecordRowCount>4</RecordRowCount><RecordColCount>2</RecordColCount><MergeRecord><MergeColUnit><StartColNumber>1</StartColNumber>"
				+ "<StartRowNumber>2</StartRowNumber><MergeColCount>2</MergeColCount></MergeColUnit></MergeRecord><Data>a</Data><Data>b</Data><Data>c</Data><Data>d</Data><Data>e</Data><Data>f</Data></Records></Table>");
			// The column merge starting at row 2 repeats every 2 rows, so rows 2 and 4 hold one
			// merged cell each, c and f.
			XElement cols = XElement.Load(new MakeTableXml(file, "1").Src2Xml(none, none));
			Assert.Equal(new[] { "c", "f" }, cols.Descendants("Data").Where(d => d.Attribute("MergeColCount") != null).Select(d => d.Value));
		}

		[Fact]
		public void MessagesComeInTheChosenLanguageAndUnknownKeysAsThemselves()
		{
			// The language is changed on the shared INSTANCE, so the test sets US back at the end,
			// where other tests expect English messages.
			TC.INSTANCE.ChangeLanguage(TC.US);
			Assert.Equal("Cancel", TC._K("CANCEL"));
			Assert.Equal("The document was saved as x.", string.Format(TC._K("SAVED"), "x"));
			TC.INSTANCE.ChangeLanguage(TC.KR);
			Assert.Equal("취소", TC._K("CANCEL"));
			Assert.Equal("NO_SUCH_KEY", TC._K("NO_SUCH_KEY"));
			TC.INSTANCE.ChangeLanguage(TC.US);
		}
	}
}
