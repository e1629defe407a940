/*
 * Builds the embedded Word document one item at a time: text, pictures, charts, tables and table
 * templates go in at a running insertion point held in tempRange, or take the place of content
 * found through a bookmark. Each inserted piece gets a bookmark named ProductInfo_Type_ExtInfo so
 * a later call can find it again. Text and table XML that carry [DRG_IMAGE…] or [DRG_MATH] markers
 * are post-processed, so markers become pictures, EQ fields or typed sub/superscripts and symbols.
 * The methods share wd, tempRange, WordSelection, WordField, the font settings and the one-shot
 * bSetupStatus flag. Most steps move Word's single Selection, so each one depends on where the
 * previous step left it.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace BelveTo
{
	public partial class WordControl
	{		
		/// <summary>
		/// Adds or refreshes one text item. Flag 0 opens a new paragraph after tempRange and sets
		/// the cursor there, while flags 2, 9 and 10 move tempRange onto the bookmarked item of the
		/// same name. Any other flag, a missing bookmark or an exception shows a message box and
		/// returns false. The text is typed at the Selection, bookmarked and scanned for image and
		/// math markers, and then tempRange moves to the last paragraph so that the next item
		/// follows it.
		/// </summary>
		private bool Embed_Text(ImportCompareForm.ITEM_TAG ifContents)
		{
			bool dbResult = true;

			try
			{
				// Word bookmark names cannot hold spaces, so spaces become underscores. For
				// example, ProductInfo "P1", Type "TEXT" and ExtInfo "Sec 2" give "P1_TEXT_Sec_2",
				// the name used by both the bookmark lookup and insertBookMark.
				String ExtInfo = ifContents.sExtInfo.Replace(" ", "_");

				if ( ifContents.iAppendFlag == 0 )
				{
					// Selecting first keeps the Selection on tempRange. InsertParagraphAfter then
					// widens tempRange over the new paragraph, and the first paragraph of the
					// widened range is selected and moved left by varCount characters, which fixes
					// where the typing below starts.
					tempRange.Select();
					tempRange.InsertParagraphAfter();
					tempRange.Paragraphs.First.Range.Select();
					object unit = WdUnits.wdCharacter;
					wd.Application.Selection.MoveLeft(ref unit, ref varCount, ref varExtend);
				}
				else if ( ifContents.iAppendFlag == 2 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					var strFldName = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
					// On success tempRange is rebound by ref to the item's existing content. The
					// typing below still goes to the Selection, wherever the lookup leaves it.
					if ( FindContentsUseBookmark(strFldName, ref tempRange) == false )
					{
						MessageBox.Show(TC._K("ERROR_NOT_CONTENTS_CHECK_DATA_USER"), "ERROR");
						dbResult = false;
						return dbResult;
					}
				}
				else
				{
					// Any flag other than 0, 2, 9 or 10 stops here. For example, flag 1 shows the
					// localized message followed by "1]" and returns false without touching the
					// document.
					MessageBox.Show(TC._K("ERROR_NOT_DEFINED_MODE_ADD_TEXT") + ifContents.iAppendFlag + "]", "ERROR");
					dbResult = false;
					return dbResult;
				}

				Microsoft.Office.Interop.Word.Selection sel = wd.Application.Selection;
				// bSetupStatus carries one pending font setup (txtFont). It is applied to this
				// item only and then cleared, unless bSetupApplyAll keeps it for every later item.
				// The booleans are passed as 1 or 0.
				if ( bSetupStatus )
				{
					ToFontAttributeInText(tempRange, ifContents.sExt, txtFont.sFontName, txtFont.iSize, ( txtFont.bBold == true ? 1 : 0 ),
						( txtFont.bItalic == true ? 1 : 0 ), txtFont.iUnderline, txtFont.iColor, txtFont.sAlign);

					if ( !bSetupApplyAll ) { bSetupStatus = false; }
				}
				else
				{
					// With no setup pending, the attributes go in as empty, 0 and -1. Elsewhere in
					// this file these same values mean "leave unchanged" (size > 0, underline >=
					// 0, color > -1). sExt is still passed through.
					ToFontAttributeInText(tempRange, ifContents.sExt, String.Empty, 0, -1, -1, -1, -1, String.Empty);
				}

				// The start is saved before typing because the Selection has moved by the time
				// SplitTypeText returns. Setting textRange.Start back to it makes the range cover
				// exactly what was typed: a start of 120 and 35 typed characters give 120 to 155.
				int iStart = sel.Start;
				SplitTypeText(sel, ifContents.sContents);
				Range textRange = sel.Range;
				textRange.Start = iStart;

				String bmk_name = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
				// The bookmark covers only the typed text, so a later flag 2, 9 or 10 call for the
				// same item finds this span again.
				insertBookMark(bmk_name, textRange);

				// Only the opening tag is tested, because image markers carry attributes after
				// "[DRG_IMAGE". The math test needs the exact "[DRG_MATH]" tag.
				if ( ifContents.sContents.Contains("[DRG_IMAGE") )
				{
					ToExtractImageInText(textRange, ifContents.sContents);
				}

				if ( ifContents.sContents.Contains("[DRG_MATH]") )
				{
					MathTypeConvertion(textRange, ifContents.sContents);
				}

				// tempRange moves to the end of the varUnit unit, and its last paragraph is
				// selected. Rebinding tempRange to that Selection makes the next Embed_ call start
				// after this item.
				tempRange.EndOf(ref varUnit, ref varExtend);
				tempRange.Paragraphs[tempRange.Paragraphs.Count].Range.Select();
				tempRange = wd.Application.Selection.Range;
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error:\n" + e.Message, "ERROR");
				dbResult = false;
			}

			return dbResult;
		}

		/// <summary>
		/// Adds or replaces one picture item loaded from sFullPath. Flag 0 opens a new paragraph
		/// and places the picture at tempRange. Flags 2, 9 and 10 find the bookmarked item,
		/// remember the size of its first inline picture and cut it. With flag 2 the method stops
		/// there, leaving the item removed. Flags 0, 9 and 10 insert the new picture and bookmark
		/// it, and flag 0 also adds a Figure caption.
		/// </summary>
		private bool Embed_Image(ImportCompareForm.ITEM_TAG ifContents)
		{
			bool dbResult = true;
			// The variable is typed as object because AddPicture takes its Range argument by ref
			// as object.
			Object imgRange = null; //	Range	Optional Object. Inserts the picture in place of this specified range.
			// Zero means there was no earlier picture, so the new picture keeps its own size
			// unless both values are set from a replaced picture.
			float OrgWidth = 0.0f;
			float OrgHeight = 0.0f;

			try
			{
				String ExtInfo = ifContents.sExtInfo.Replace(" ", "_");

				if ( ifContents.iAppendFlag == 0 )
				{
					tempRange.Select();
					tempRange.InsertParagraphAfter();

					imgRange = tempRange;
				}
				else if ( ifContents.iAppendFlag == 2 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					var strFldName = ifContents.sProductInfo + "_" + ifContents.sType+ "_" + ExtInfo;					
					if ( FindContentsUseBookmark(strFldName, ref tempRange) )
					{
						// Only the size of the first inline shape is kept. A bookmarked range with
						// no picture leaves both values at 0.
						if ( tempRange.InlineShapes.Count > 0 )
						{
							OrgWidth = tempRange.InlineShapes[1].Width;
							OrgHeight = tempRange.InlineShapes[1].Height;
						}
						// Cut takes the old content out of the document and onto the clipboard.
						// tempRange then marks the spot, so the new picture lands where the old
						// one stood.
						tempRange.Cut();
						imgRange = tempRange;
					}
					else
					{
						MessageBox.Show(TC._K("ERROR_NOT_CONTENTS_CHECK_DATA_USER"), "ERROR");
						dbResult = false;
						return dbResult;
					}
				}
				else
				{
					MessageBox.Show(TC._K("ERROR_NOT_DEFINED_MODE_ADD_IMAGE") + ifContents.iAppendFlag + "]", "ERROR");
					dbResult = false;
					return dbResult;
				}

				// Flag 2 is not listed here, so a flag 2 call only cuts the old picture and
				// inserts nothing.
				if ( ifContents.iAppendFlag == 0 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					InlineShape iShape = wd.ActiveDocument.InlineShapes.AddPicture(
						ifContents.sFullPath, ref varMissing, ref varMissing, ref imgRange);

					// The bookmark is set on the picture's own range, so a later replacement cuts
					// exactly this picture.
					String bmk_name = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
					insertBookMark(bmk_name, iShape.Range);

					// A replacement keeps the old box. An old picture of 200×100 points forces the
					// new one to 200×100 with the aspect lock off, whatever the new file's
					// proportions.
					if ( OrgWidth > 0 && OrgHeight > 0 )
					{
						iShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
						iShape.Width = OrgWidth;
						iShape.Height = OrgHeight;
					}

					// Image Captioning
					if ( (ifContents.iAppendFlag == 0) && ( ifContents.sCaption.Equals("") == false) )
					{
						// Only freshly appended pictures (flag 0) with a caption text get a
						// caption, using Word's Figure label. The leading space separates the
						// title from the number Word inserts, giving for example "Figure 3 Pump
						// layout".
						object oCaptionLabel  = WdCaptionLabelID.wdCaptionFigure;
						Object oTitle = " " + ifContents.sCaption;
						object oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;

						// Caption alignment is set on the picture's own paragraph. Any value other
						// than LEFT, RIGHT or CENTER, such as "middle", justifies it.
						if ( bSetupStatus )
						{
							if ( imgCapFont.sAlign != string.Empty )
							{
								switch ( imgCapFont.sAlign.ToUpper() )
								{
									case "LEFT" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
										break;
									case "RIGHT" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
										break;
									case "CENTER" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
										break;
									default :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
										break;
								}
							}
							// The position defaults to below. "NONE" passes varMissing so that
							// Word's default applies, and unrecognised values also give below.
							if ( imgCapFont.sPos != string.Empty )
							{
								switch ( imgCapFont.sPos.ToUpper() )
								{
									case "TOP" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
									case "BOTTOM" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
									case "NONE" :
										oCaptionPosition = varMissing;
										break;
									default :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
								}
							}
						}
						// The last argument is InsertCaption's ExcludeLabel, so varFalse keeps the
						// "Figure n" label in the caption.
						iShape.Range.InsertCaption(ref oCaptionLabel, ref oTitle,
											ref varMissing, ref oCaptionPosition, ref varFalse);
						// The caption font settings are written to tempRange. Bold and italic are
						// always set from the flags, while name, size, underline and color change
						// only when set (non-empty name, size > 0, underline >= 0, color > -1).
						if ( bSetupStatus )
						{
							if ( imgCapFont.sFontName != string.Empty )
							{
								tempRange.Font.Name = imgCapFont.sFontName;
							}

							if ( imgCapFont.iSize > 0 )
							{
								tempRange.Font.Size = imgCapFont.iSize;
							}
							tempRange.Font.Bold = ( imgCapFont.bBold == true ? 1 : 0 );
							tempRange.Font.Italic = ( imgCapFont.bItalic == true ? 1 : 0 );

							if ( imgCapFont.iUnderline >= 0 )
							{
								tempRange.Font.Underline = (WdUnderline)imgCapFont.iUnderline;
							}

							if ( imgCapFont.iColor > -1 )
							{
								tempRange.Font.Color = (WdColor)imgCapFont.iColor;
							}

							// Like txtFont, this setup is used up here unless bSetupApplyAll is
							// set. It is used up only when a caption is actually inserted, so an
							// item without a caption leaves it pending.
							if ( !bSetupApplyAll ) { bSetupStatus = false; }
						}
					}

					// Only flag 0 adds the paragraph that the next item will follow. A replaced
					// picture stays in the paragraph layout it had.
					if ( ifContents.iAppendFlag == 0 )
					{
						tempRange.InsertParagraphAfter();
					}
					// Same hand-over as in Embed_Text: tempRange ends as the Selection over its
					// last paragraph.
					tempRange.EndOf(ref varUnit, ref varExtend);
					tempRange.Paragraphs[tempRange.Paragraphs.Count].Range.Select();
					tempRange = wd.Application.Selection.Range;
				}
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error:\n" + e.Message, "ERROR");
				dbResult = false;
			}

			return dbResult;
		}

		/// <summary>
		/// Returns true when the range contains a SEQ field (the field Word uses to number
		/// captions) and the range's last paragraph has text. A paragraph's Range.Text includes its
		/// paragraph mark, so that text is normally not empty and any SEQ field gives true.
		/// </summary>
		private bool isExistImageCaption(Range tmpRange)
		{
			String strCaption = String.Empty;
			Object fieldRef = WdFieldType.wdFieldSequence;
			for ( int i = 1 ; i <= tmpRange.Fields.Count ; ++i )
			{
				// CompareTo works because fieldRef is a boxed WdFieldType, the same enum type as
				// Fields[i].Type. Comparing against a different boxed type would throw.
				if ( tmpRange.Fields[i].Type.CompareTo(fieldRef) == 0 )
				{
					strCaption = tmpRange.Paragraphs[tmpRange.Paragraphs.Count].Range.Text;
					if ( strCaption != String.Empty ) { return true; }
				}
			}

			// Any non-empty caption has already returned inside the loop, so this line yields
			// false.
			return ( strCaption != String.Empty );
		}

		/// <summary>
		/// Replaces each [DRG_IMAGE…][/DRG_IMAGE] marker named in contentsText with the picture it
		/// points to. contentsText only tells which markers exist. Each marker is then found as
		/// literal text in the whole document body (not just targetRange), deleted, and replaced
		/// with an inline picture, scaled if width or height is given.
		/// </summary>
		private void ToExtractImageInText(Range targetRange, String contentsText)
		{
			// Find stops at the end of the document instead of wrapping and replaces nothing. The
			// match is deleted explicitly below.
			Object findWrap = WdFindWrap.wdFindStop;
			Object ReplaceType = WdReplace.wdReplaceNone;

			// Splitting on the opening tag gives one piece per marker, plus any text before the
			// first one. Pieces without a closing tag, such as that leading text, are skipped.
			string[] contentsTexts = contentsText.Split(new String[] { "[DRG_IMAGE" }, StringSplitOptions.RemoveEmptyEntries);

			foreach ( String eachText in contentsTexts )
			{
				if ( eachText.Contains("[/DRG_IMAGE]") )
				{
					// The part before the closing tag is the marker body. For example,
					// "[DRG_IMAGE:Width=50|Height=40|img\a.png[/DRG_IMAGE]" gives the body
					// ":Width=50|Height=40|img\a.png".
					String[] eachTexts = eachText.Split(new String[] { "[/DRG_IMAGE]" }, StringSplitOptions.RemoveEmptyEntries);

					//old - [DRG_IMAGE:1:여백1[/DRG_IMAGE]
					//new - [DRG_IMAGE:Width=4|여백1[/DRG_IMAGE]
					//new - [DRG_IMAGE:Width=4|Height=4|여백1[/DRG_IMAGE]
					String[] eachFullInfo = eachTexts[0].Split(new String[] { "|", "]" }, StringSplitOptions.RemoveEmptyEntries);
					// Splitting the body on "|" and "]" gives ":Width=50", "Height=40" and
					// "img\a.png". The colon is trimmed from the first field only.
					eachFullInfo[0] = eachFullInfo[0].TrimStart(':');

					// Width and height are looked for only in the first two fields, in either
					// order. The example gives widthText "50" and heightText "40". A body without
					// "WIDTH=" leaves widthText empty.
					String widthText = (eachTexts[0].ToUpper().Contains("WIDTH=")) ?
						(eachFullInfo[0].ToUpper().Contains("WIDTH=") ? eachFullInfo[0].ToUpper().Substring("WIDTH=".Length) :
						eachFullInfo[1].ToUpper().Substring("WIDTH=".Length)) : String.Empty;
					String heightText = (eachTexts[0].ToUpper().Contains("HEIGHT=")) ?
						(eachFullInfo[0].ToUpper().Contains("HEIGHT=") ? eachFullInfo[0].ToUpper().Substring("HEIGHT=".Length) :
						eachFullInfo[1].ToUpper().Substring("HEIGHT=".Length)) : String.Empty;
					// The path is always the last field, so "Width=50|img\a.png" still finds the
					// picture. Unlike the size texts, it is not upper-cased.
					String imageFullPath = eachFullInfo[eachFullInfo.Length - 1];

					if ( imageFullPath.Equals(String.Empty) == false )
					{
						// The marker is rebuilt from its body so that Find matches the exact text
						// that sits in the document, tags included.
						Object findText = "[DRG_IMAGE" + eachTexts[0] + "[/DRG_IMAGE]";

						// On success Find narrows tmpRange to the match. Only the first match is
						// taken each time. A marker that appears twice in the text is handled
						// twice, because the earlier copy is already deleted when the second
						// search runs.
						Range tmpRange = wd.ActiveDocument.Content;
						if ( tmpRange.Find.Execute(ref findText, ref varMissing, ref varMissing,
							ref varMissing, ref varMissing, ref varMissing, ref varMissing,
							ref findWrap, ref varMissing, ref varMissing, ref ReplaceType,
							ref varMissing, ref varMissing, ref varMissing, ref varMissing) )
						{
							// Deleting leaves tmpRange at the marker's spot, where AddPicture
							// places the picture. GetFullPath resolves a relative path against the
							// process's current directory.
							tmpRange.Delete(ref varMissing, ref varMissing);
							imageFullPath = Path.GetFullPath(imageFullPath);
							object insertRange = tmpRange;		// 원본 RANGE

							InlineShape iShape = wd.ActiveDocument.InlineShapes.AddPicture(
								imageFullPath, ref varMissing, ref varMissing, ref insertRange);
							float fDummy;
							// Word's ScaleWidth and ScaleHeight are percentages of the picture's
							// original size, so Width=50 halves the width. Text that does not
							// parse as a number leaves that dimension unchanged.
							if ( (widthText != String.Empty) && (Single.TryParse(widthText, out fDummy)) )
							{
								iShape.ScaleWidth = Single.Parse(widthText);
							}
							if ( (heightText != String.Empty) && (Single.TryParse(heightText, out fDummy)) )
							{
								iShape.ScaleHeight = Single.Parse(heightText);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs the same steps as Embed_Image, including the size carry-over, bookmark and Figure
		/// caption. Only its error text for an unknown flag differs.
		/// </summary>
		private bool Embed_Image_File(ImportCompareForm.ITEM_TAG ifContents)
		{
			bool dbResult = true;
			Object imgRange = null; //	Range	Optional Object. Inserts the picture in place of this specified range.
			float OrgWidth = 0.0f;
			float OrgHeight = 0.0f;

			try
			{
				String ExtInfo = ifContents.sExtInfo.Replace(" ", "_");

				if ( ifContents.iAppendFlag == 0 )
				{
					tempRange.Select();
					tempRange.InsertParagraphAfter();

					imgRange = tempRange;
				}
				else if ( ifContents.iAppendFlag == 2 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					var strFldName = ifContents.sProductInfo + "_" + ifContents.sType+ "_" + ExtInfo;					
					// With flag 2, 9 or 10 the bookmarked content is cut whether or not it held a
					// picture. OrgWidth and OrgHeight stay 0 when it held none.
					if ( FindContentsUseBookmark(strFldName, ref tempRange) )
					{
						if ( tempRange.InlineShapes.Count > 0 )
						{
							OrgWidth = tempRange.InlineShapes[1].Width;
							OrgHeight = tempRange.InlineShapes[1].Height;
						}
						tempRange.Cut();
						imgRange = tempRange;
					}
					else
					{
						MessageBox.Show(TC._K("ERROR_NOT_CONTENTS_CHECK_DATA_USER"), "ERROR");
						dbResult = false;
						return dbResult;
					}
				}
				else
				{
					MessageBox.Show(TC._K("ERROR_NOT_DEFINED_MODE_ADD_IMAGE_FILE") + ifContents.iAppendFlag + "]", "ERROR");
					dbResult = false;
					return dbResult;
				}

				// Only flags 0, 9 and 10 insert a picture. Flag 2 stops after the cut above, which
				// removes the item.
				if ( ifContents.iAppendFlag == 0 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					InlineShape iShape = wd.ActiveDocument.InlineShapes.AddPicture(
						ifContents.sFullPath, ref varMissing, ref varMissing, ref imgRange);

					String bmk_name = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
					insertBookMark(bmk_name, iShape.Range);

					if ( OrgWidth > 0 && OrgHeight > 0 )
					{
						iShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
						iShape.Width = OrgWidth;
						iShape.Height = OrgHeight;
					}

					// Image Captioning
					if ( (ifContents.iAppendFlag == 0) && (ifContents.sCaption.Equals("") == false) )
					{
						// Only flag 0 with a caption text reaches here. Position, alignment and
						// caption font are chosen as in Embed_Image.
						object oCaptionLabel  = WdCaptionLabelID.wdCaptionFigure;
						Object oTitle = " " + ifContents.sCaption;
						object oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;

						if ( bSetupStatus )
						{
							if ( imgCapFont.sAlign != string.Empty )
							{
								switch ( imgCapFont.sAlign.ToUpper() )
								{
									case "LEFT" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
										break;
									case "RIGHT" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
										break;
									case "CENTER" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
										break;
									default :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
										break;
								}
							}
							if ( imgCapFont.sPos != string.Empty )
							{
								switch ( imgCapFont.sPos.ToUpper() )
								{
									case "TOP" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
									case "BOTTOM" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
									case "NONE" :
										oCaptionPosition = varMissing;
										break;
									default :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
								}
							}
						}
						iShape.Range.InsertCaption(ref oCaptionLabel, ref oTitle,
											ref varMissing, ref oCaptionPosition, ref varFalse);
										
						if ( bSetupStatus )
						{
							if ( imgCapFont.sFontName != string.Empty )
							{
								tempRange.Font.Name = imgCapFont.sFontName;
							}

							if ( imgCapFont.iSize > 0 )
							{
								tempRange.Font.Size = imgCapFont.iSize;
							}
							tempRange.Font.Bold = ( imgCapFont.bBold == true ? 1 : 0 );
							tempRange.Font.Italic = ( imgCapFont.bItalic == true ? 1 : 0 );

							if ( imgCapFont.iUnderline >= 0 )
							{
								tempRange.Font.Underline = (WdUnderline)imgCapFont.iUnderline;
							}

							if ( imgCapFont.iColor > -1 )
							{
								tempRange.Font.Color = (WdColor)imgCapFont.iColor;
							}

							if ( !bSetupApplyAll ) { bSetupStatus = false; }
						}
					}

					if ( ifContents.iAppendFlag == 0 )
					{
						tempRange.InsertParagraphAfter();
					}
					// tempRange is handed on as the Selection over its last paragraph, ready for
					// the next item.
					tempRange.EndOf(ref varUnit, ref varExtend);
					tempRange.Paragraphs[tempRange.Paragraphs.Count].Range.Select();
					tempRange = wd.Application.Selection.Range;
				}
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error:\n" + e.Message, "ERROR");
				dbResult = false;
			}

			return dbResult;
		}
		
		/// <summary>
		/// Runs the same steps again for chart items, which also arrive as a picture file in
		/// sFullPath and get the Figure label. Only the unknown-flag message key differs.
		/// </summary>
		private bool Embed_Chart(ImportCompareForm.ITEM_TAG ifContents)
		{
			bool dbResult = true;
			Object imgRange = null; //	Range	Optional Object. Inserts the picture in place of this specified range.
			float OrgWidth = 0.0f;
			float OrgHeight = 0.0f;

			try
			{
				String ExtInfo = ifContents.sExtInfo.Replace(" ", "_");

				if ( ifContents.iAppendFlag == 0 )
				{
					tempRange.Select();
					tempRange.InsertParagraphAfter();

					imgRange = tempRange;
				}
				else if ( ifContents.iAppendFlag == 2 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					var strFldName = ifContents.sProductInfo + "_" + ifContents.sType+ "_" + ExtInfo;					
					if ( FindContentsUseBookmark(strFldName, ref tempRange) )
					{
						if ( tempRange.InlineShapes.Count > 0 )
						{
							OrgWidth = tempRange.InlineShapes[1].Width;
							OrgHeight = tempRange.InlineShapes[1].Height;
						}
						tempRange.Cut();
						imgRange = tempRange;
					}
					else
					{
						MessageBox.Show(TC._K("ERROR_NOT_CONTENTS_CHECK_DATA_USER"), "ERROR");
						dbResult = false;
						return dbResult;
					}
				}
				else
				{
					MessageBox.Show(TC._K("ERROR_NOT_DEFINED_MODE_ADD_CHART") + ifContents.iAppendFlag + "]", "ERROR");
					dbResult = false;
					return dbResult;
				}

				if ( ifContents.iAppendFlag == 0 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					// The chart goes in through AddPicture, so it lands in the document as an
					// inline picture.
					InlineShape iShape = wd.ActiveDocument.InlineShapes.AddPicture(
						ifContents.sFullPath, ref varMissing, ref varMissing, ref imgRange);

					String bmk_name = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
					insertBookMark(bmk_name, iShape.Range);

					if ( OrgWidth > 0 && OrgHeight > 0 )
					{
						iShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoFalse;
						iShape.Width = OrgWidth;
						iShape.Height = OrgHeight;
					}

					// Image Captioning
					if ( (ifContents.iAppendFlag == 0) && (ifContents.sCaption.Equals("") == false) )
					{
						object oCaptionLabel  = WdCaptionLabelID.wdCaptionFigure;
						Object oTitle = " " + ifContents.sCaption;
						object oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;

						if ( bSetupStatus )
						{
							if ( imgCapFont.sAlign != string.Empty )
							{
								switch ( imgCapFont.sAlign.ToUpper() )
								{
									case "LEFT" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
										break;
									case "RIGHT" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
										break;
									case "CENTER" :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
										break;
									default :
										iShape.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
										break;
								}
							}
							if ( imgCapFont.sPos != string.Empty )
							{
								switch ( imgCapFont.sPos.ToUpper() )
								{
									case "TOP" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
									case "BOTTOM" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
									case "NONE" :
										oCaptionPosition = varMissing;
										break;
									default :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
								}
							}
						}
						iShape.Range.InsertCaption(ref oCaptionLabel, ref oTitle,
											ref varMissing, ref oCaptionPosition, ref varFalse);
										
						if ( bSetupStatus )
						{
							if ( imgCapFont.sFontName != string.Empty )
							{
								tempRange.Font.Name = imgCapFont.sFontName;
							}

							if ( imgCapFont.iSize > 0 )
							{
								tempRange.Font.Size = imgCapFont.iSize;
							}
							tempRange.Font.Bold = ( imgCapFont.bBold == true ? 1 : 0 );
							tempRange.Font.Italic = ( imgCapFont.bItalic == true ? 1 : 0 );

							if ( imgCapFont.iUnderline >= 0 )
							{
								tempRange.Font.Underline = (WdUnderline)imgCapFont.iUnderline;
							}

							if ( imgCapFont.iColor > -1 )
							{
								tempRange.Font.Color = (WdColor)imgCapFont.iColor;
							}

							if ( !bSetupApplyAll ) { bSetupStatus = false; }
						}
					}

					if ( ifContents.iAppendFlag == 0 )
					{
						tempRange.InsertParagraphAfter();
					}
					tempRange.EndOf(ref varUnit, ref varExtend);
					tempRange.Paragraphs[tempRange.Paragraphs.Count].Range.Select();
					tempRange = wd.Application.Selection.Range;
				}
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error:\n" + e.Message, "ERROR");
				dbResult = false;
			}

			return dbResult;
		}

		/// <summary>
		/// Builds a table from the source file (sFullPath, in format sExt) with MakeTableXml, then
		/// turns that XML into Word content inside a hidden scratch document using the table XSL.
		/// The result is pasted at tempRange or over the bookmarked table. Flags 0 and 9 add a
		/// Table caption and bookmark. Flag 10 adds neither, and when it replaces a table it uses a
		/// plain Paste. Any [DRG_IMAGE] or [DRG_MATH] markers in the XML are then converted in the
		/// document.
		/// </summary>
		private bool Embed_Table(ImportCompareForm.ITEM_TAG ifContents)
		{
			bool dbResult = true;

			try
			{
				String ExtInfo = ifContents.sExtInfo.Replace(" ", "_");
				// The style sheet path is built from mProdPath, so the XSL must sit in the DBase
				// folder under it. InsertXML applies it to the generated XML.
				object xslPath = mProdPath + "\\DBase\\dynagen_table_style.xsl";
				String xmlFile = "";

				// This flag is set while the table is built. It goes back to false only when the
				// try block runs to its end, so the early returns and the catch path leave it set.
				deActivateEvents = true;

				MakeTableXml tableXml = new MakeTableXml(ifContents.sFullPath, ifContents.sExt);
				// Src2Xml takes the header and cell fonts and returns the path of the XML file
				// that is read further down.
				xmlFile = tableXml.Src2Xml(tblHeaderFont, tblCellFont);

				bool bReplaceTable = false;

				// Flag 0 adds a paragraph after tempRange and selects the range's new last
				// paragraph before the paste.
				if ( ifContents.iAppendFlag == 0 )
				{
					tempRange.Select();
					tempRange.InsertParagraphAfter();
					tempRange.Paragraphs.Last.Range.Select();
				}
				else if ( ifContents.iAppendFlag == 2 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					var strFldName = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
					if ( FindContentsUseBookmark(strFldName, ref tempRange) )
					{
						// When the bookmarked range holds a table, only its first table is cut,
						// and bReplaceTable switches the paste below to the Selection path. When
						// it holds no table, the whole range is cut.
						if ( tempRange.Tables.Count > 0 )
						{
							tempRange.Tables[1].Range.Cut();
							bReplaceTable = true;
						}
						else
						{
							tempRange.Cut();
						}
					}
					else
					{
						MessageBox.Show(TC._K("ERROR_NOT_CONTENTS_CHECK_DATA_USER"), "ERROR");
						dbResult = false;
						return dbResult;
					}
				}
				else
				{
					MessageBox.Show(TC._K("ERROR_NOT_DEFINED_MODE_ADD_TABLE") + ifContents.iAppendFlag + "]", "ERROR");
					dbResult = false;
					return dbResult;
				}

				if ( ifContents.iAppendFlag == 0 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					String xmlText = "";
					// Code page 0 asks for the system's default encoding when reading the XML.
					using ( StreamReader sr = new StreamReader(xmlFile, System.Text.Encoding.GetEncoding(0)) )
					{
						xmlText = sr.ReadToEnd();
						sr.Close();
					}

					// The thread pauses 100 ms here before Word creates the scratch document. The
					// same pause comes before captioning, bookmarking and each marker pass below.
					Thread.Sleep(100);

					// The scratch document is added invisible (the fourth argument is false). Its
					// content receives the XML and is then cut, so the clipboard carries the table
					// into the real document.
					Document tmpDoc = wd.Documents.Add(ref varMissing, ref varMissing, ref varMissing, ref varFalse);
					try
					{
						tmpDoc.Content.InsertXML(xmlText, ref xslPath);
						// The finally block closes the scratch document even if the paste throws,
						// and the exception then reaches the outer catch.
						tmpDoc.Content.Cut();

						if ( bReplaceTable )
						{
							// With a cut table, the paste goes through the Selection. The cursor
							// moves to the end of the current line and then varCount characters
							// right, the table is pasted, and one backspace deletes the character
							// just before the cursor.
							Microsoft.Office.Interop.Word.Selection sel = tempRange.Application.Selection;
							object unit = WdUnits.wdLine;
							sel.EndKey(ref unit, ref varExtend);
							unit = WdUnits.wdCharacter;
							sel.MoveRight(ref unit, ref varCount, ref varExtend);
							// Flag 10 pastes as is. Every other flag uses PasteAndFormat with
							// wdPasteDefault.
							if ( ifContents.iAppendFlag == 10 )
							{
								sel.Paste();
							}
							else
							{
								sel.PasteAndFormat(WdRecoveryType.wdPasteDefault);
							}
							sel.TypeBackspace();
						}
						else
						{
							// With no table to replace, the clipboard content replaces tempRange.
							tempRange.Paste();
						}
					}
					finally
					{
						tmpDoc.Close(ref varDummy, ref varDummy, ref varDummy);
					}

					// Flag 10 skips the caption and bookmark steps, so a table replaced with flag
					// 10 gets no new bookmark here.
					if ( ifContents.iAppendFlag == 0 || ifContents.iAppendFlag == 9 )
					{
						Thread.Sleep(100);

						// The caption is placed relative to the first paragraph of the pasted
						// range, above it by default, with Word's Table label. Unrecognised sPos
						// values also give above, while pictures default to below.
						Range captionRange = tempRange.Paragraphs.First.Range;
						captionRange.Select();

						// Table Captioning
						if ( ifContents.sCaption != string.Empty )
						{
							object oCaptionLabel = WdCaptionLabelID.wdCaptionTable;
							Object oTitle = " " + ifContents.sCaption;
							object oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;

							if ( bSetupStatus && tblCapFont.sPos != string.Empty )
							{
								switch ( tblCapFont.sPos.ToUpper() )
								{
									case "TOP" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
									case "BOTTOM" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
									case "NONE" :
										oCaptionPosition = varMissing;
										break;
									default :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
								}
							}
							captionRange.InsertCaption(ref oCaptionLabel, ref oTitle,
												ref varMissing, ref oCaptionPosition, ref varFalse);

							// With a setup pending, the Selection is extended from where the
							// caption insertion left it to the end of that line. The alignment and
							// font settings apply to that extended range.
							if ( bSetupStatus )
							{
								object unit = WdUnits.wdLine;
								object extend = WdMovementType.wdExtend;
								captionRange.Application.Selection.EndKey(ref unit, ref extend);
								Range capTextRange = captionRange.Application.Selection.Range;

								if ( tblCapFont.sAlign != string.Empty )
								{
									switch ( tblCapFont.sAlign.ToUpper() )
									{
										case "LEFT" :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
											break;
										case "RIGHT" :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
											break;
										case "CENTER" :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
											break;
										default :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
											break;
									}
								}

								if ( tblCapFont.sFontName != string.Empty )
								{
									capTextRange.Font.Name = tblCapFont.sFontName;
								}

								if ( tblCapFont.iSize > 0 )
								{
									capTextRange.Font.Size = tblCapFont.iSize;
								}
								capTextRange.Font.Bold = ( tblCapFont.bBold == true ? 1 : 0 );
								capTextRange.Font.Italic = ( tblCapFont.bItalic == true ? 1 : 0 );

								if ( tblCapFont.iUnderline >= 0 )
								{
									capTextRange.Font.Underline = (WdUnderline)tblCapFont.iUnderline;
								}

								if ( tblCapFont.iColor > -1 )
								{
									capTextRange.Font.Color = (WdColor)tblCapFont.iColor;
								}

								if ( !bSetupApplyAll ) { bSetupStatus = false; }
							}
						}

						Thread.Sleep(100);

						String bmk_name = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
						// tempRange is bookmarked, so only tables added with flag 0 or 9 can later
						// be found by name for replacement.
						insertBookMark(bmk_name, tempRange);
					}

					// The raw XML is scanned for markers, so markers written into table cells are
					// converted after the table is in the document. Both helpers search the whole
					// document.
					if ( xmlText.Contains("[DRG_IMAGE") )
					{
						Thread.Sleep(100);
						ToExtractImageInText(tempRange, xmlText);
					}

					if ( xmlText.Contains("[DRG_MATH]") )
					{
						Thread.Sleep(100);
						MathTypeConvertion(tempRange, xmlText);
					}

					// A replaced table already sits among its old paragraphs, so only a table
					// pasted over tempRange gets a new paragraph after it.
					if ( !bReplaceTable )
					{
						tempRange.InsertParagraphAfter();
					}
					tempRange.EndOf(ref varUnit, ref varExtend);
					tempRange.Paragraphs[tempRange.Paragraphs.Count].Range.Select();
					tempRange = wd.Application.Selection.Range;
				}

				deActivateEvents = false;
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error:\n" + e.Message, "ERROR");
				dbResult = false;
			}

			return dbResult;
		}

		/// <summary>
		/// Follows the same flow as Embed_Table for a ready-made table template. sFullPath already
		/// holds XML for InsertXML and is inserted without a style sheet. This variant has no
		/// pauses, no separate paste for flag 10 and no marker conversion. Only flag 0 captions and
		/// bookmarks the table, so flags 9 and 10 replace content without giving it a new bookmark.
		/// </summary>
		private bool Embed_Table_Templet(ImportCompareForm.ITEM_TAG ifContents)
		{
			bool dbResult = true;

			try
			{
				String ExtInfo = ifContents.sExtInfo.Replace(" ", "_");

				deActivateEvents = true;

				bool bReplaceTable = false;

				if ( ifContents.iAppendFlag == 0 )
				{
					tempRange.Select();
					tempRange.InsertParagraphAfter();
					tempRange.Paragraphs.Last.Range.Select();
				}
				else if ( ifContents.iAppendFlag == 2 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					var strFldName = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
					if ( FindContentsUseBookmark(strFldName, ref tempRange) )
					{
						if ( tempRange.Tables.Count > 0 )
						{
							tempRange.Tables[1].Range.Cut();
							bReplaceTable = true;
						}
						else
						{
							tempRange.Cut();
						}
					}
					else
					{
						MessageBox.Show(TC._K("ERROR_NOT_CONTENTS_CHECK_DATA_USER"), "ERROR");
						dbResult = false;
						return dbResult;
					}
				}
				else
				{
					MessageBox.Show(TC._K("ERROR_NOT_DEFINED_MODE_ADD_TABLE") + ifContents.iAppendFlag + "]", "ERROR");
					dbResult = false;
					return dbResult;
				}

				if ( ifContents.iAppendFlag == 0 || ifContents.iAppendFlag == 9 || ifContents.iAppendFlag == 10 )
				{
					String xmlText = "";
					// The template file is read as is, with no MakeTableXml step, using the same
					// default encoding as Embed_Table.
					using ( StreamReader sr = new StreamReader(ifContents.sFullPath, System.Text.Encoding.GetEncoding(0)) )
					{
						xmlText = sr.ReadToEnd();
						sr.Close();
					}

					Document tmpDoc = wd.Documents.Add(ref varMissing, ref varMissing, ref varMissing, ref varFalse);
					try
					{
						// Passing varMissing as the transform inserts the XML without a style
						// sheet, so the file must already be in a form InsertXML accepts.
						tmpDoc.Content.InsertXML(xmlText, ref varMissing);
						tmpDoc.Content.Cut();

						if ( bReplaceTable )
						{
							Microsoft.Office.Interop.Word.Selection sel = tempRange.Application.Selection;
							object unit = WdUnits.wdLine;
							sel.EndKey(ref unit, ref varExtend);
							unit = WdUnits.wdCharacter;
							sel.MoveRight(ref unit, ref varCount, ref varExtend);
							sel.PasteAndFormat(WdRecoveryType.wdPasteDefault);
							sel.TypeBackspace();
						}
						else
						{
							tempRange.Paste();
						}
					}
					finally
					{
						tmpDoc.Close(ref varDummy, ref varDummy, ref varDummy);
					}

					// Unlike Embed_Table, flag 9 gets no caption or bookmark here. Only flag 0
					// does.
					if ( ifContents.iAppendFlag == 0 )
					{
						Range captionRange = tempRange.Paragraphs.First.Range;
						captionRange.Select();

						// Table Captioning
						if ( ifContents.sCaption != string.Empty )
						{
							object oCaptionLabel = WdCaptionLabelID.wdCaptionTable;
							Object oTitle = " " + ifContents.sCaption;
							object oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;

							if ( bSetupStatus && tblCapFont.sPos != string.Empty )
							{
								switch ( tblCapFont.sPos.ToUpper() )
								{
									case "TOP" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
									case "BOTTOM" :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionBelow;
										break;
									case "NONE" :
										oCaptionPosition = varMissing;
										break;
									default :
										oCaptionPosition = WdCaptionPosition.wdCaptionPositionAbove;
										break;
								}
							}
							captionRange.InsertCaption(ref oCaptionLabel, ref oTitle,
												ref varMissing, ref oCaptionPosition, ref varFalse);

							if ( bSetupStatus )
							{
								object unit = WdUnits.wdLine;
								object extend = WdMovementType.wdExtend;
								captionRange.Application.Selection.EndKey(ref unit, ref extend);
								Range capTextRange = captionRange.Application.Selection.Range;

								if ( tblCapFont.sAlign != string.Empty )
								{
									switch ( tblCapFont.sAlign.ToUpper() )
									{
										case "LEFT" :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
											break;
										case "RIGHT" :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
											break;
										case "CENTER" :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
											break;
										default :
											capTextRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
											break;
									}
								}

								if ( tblCapFont.sFontName != string.Empty )
								{
									capTextRange.Font.Name = tblCapFont.sFontName;
								}

								if ( tblCapFont.iSize > 0 )
								{
									capTextRange.Font.Size = tblCapFont.iSize;
								}
								capTextRange.Font.Bold = ( tblCapFont.bBold == true ? 1 : 0 );
								capTextRange.Font.Italic = ( tblCapFont.bItalic == true ? 1 : 0 );

								if ( tblCapFont.iUnderline >= 0 )
								{
									capTextRange.Font.Underline = (WdUnderline)tblCapFont.iUnderline;
								}

								if ( tblCapFont.iColor > -1 )
								{
									capTextRange.Font.Color = (WdColor)tblCapFont.iColor;
								}

								if ( !bSetupApplyAll ) { bSetupStatus = false; }
							}
						}

						// This bookmark exists only for flag 0 inserts. A later replacement with
						// any flag looks this name up again.
						String bmk_name = ifContents.sProductInfo + "_" + ifContents.sType + "_" + ExtInfo;
						insertBookMark(bmk_name, tempRange);
					}

					if ( !bReplaceTable )
					{
						tempRange.InsertParagraphAfter();
					}
					tempRange.EndOf(ref varUnit, ref varExtend);
					tempRange.Paragraphs[tempRange.Paragraphs.Count].Range.Select();
					tempRange = wd.Application.Selection.Range;
				}

				deActivateEvents = false;
			}
			catch ( Exception e )
			{
				MessageBox.Show("Error:\n" + e.Message, "ERROR");
				dbResult = false;
			}

			return dbResult;
		}
		
		/// <summary>
		/// Handles [DRG_MATH]…[/DRG_MATH] spans in two passes. First, for each span in
		/// contentsText, the inner text is found in the document. Text containing "|EQ|" is
		/// rewritten as an EQ field through WriteMathEquation, and text containing "|SB|" is typed
		/// out as symbols through WriteMathSymbol. Second, every remaining opening and closing tag
		/// is found and cut from the whole document.
		/// </summary>
		private void MathTypeConvertion(Microsoft.Office.Interop.Word.Range targetRange, String contentsText)
		{
			String begin = "[DRG_MATH]";
			String end = "[/DRG_MATH]";
			Object what;

			Microsoft.Office.Interop.Word.Find find_start;
			Microsoft.Office.Interop.Word.Find find_end;

			// Splitting on the opening tag and then on the closing tag isolates each span's inner
			// text. For example, "a[DRG_MATH]|EQ|x[/DRG_MATH]b" yields "|EQ|x", and the leading
			// "a" has no closing tag, so it is skipped.
			var beginArr = contentsText.Split(new String[] { begin }, StringSplitOptions.RemoveEmptyEntries);
			wd.ActiveDocument.Content.Select();
			// WordSelection is a shared field. The writer methods below reset it from the same
			// Application, so the whole pass works through Word's single Selection.
			WordSelection = targetRange.Application.Selection;
			foreach ( String eachText in beginArr )
			{
				if ( eachText.Contains(end) ) 
				{
					var eachTextArr = eachText.Split(new String[] { end }, StringSplitOptions.RemoveEmptyEntries);
					var eqStr = (eachTextArr[0] + "");
					if ( !eqStr.Equals("") )
					{
						what = eqStr;
						
						Object findWrap = WdFindWrap.wdFindStop;
						Object ReplaceType = WdReplace.wdReplaceNone;
						
						// Selecting the whole body before each Find makes every search start from
						// the top of the document. A successful Find on the Selection moves the
						// Selection onto the match, which is where the writer methods then work.
						wd.ActiveDocument.Content.Select();
						var range = WordSelection.Range;
						Microsoft.Office.Interop.Word.Find find = WordSelection.Find;
						if ( find.Execute(ref what, ref varMissing, ref varMissing,
							ref varMissing, ref varMissing, ref varMissing, ref varMissing,
							ref findWrap, ref varMissing, ref varMissing, ref ReplaceType,
							ref varMissing, ref varMissing, ref varMissing, ref varMissing) )
						{
							// The marker inside the found text picks the writer, and "|EQ|" is
							// turned into "EQ " so the text reads as an EQ field code ("|EQ|x"
							// becomes "EQ x"). Text with neither marker is left in place for the
							// tag removal below.
							if ( find.Text.Contains("|EQ|") )
							{
								range = WordSelection.Range;
								var eqStr1 = find.Text.Replace("|EQ|", "EQ ");
								WriteMathEquation(range, eqStr1);
							}
							else if ( find.Text.Contains("|SB|") )
							{
								range = WordSelection.Range;
								var eqStr1 = find.Text.Replace("|SB|", "SB ");
								WriteMathSymbol(range, eqStr1);
							}
						}
					}
				}
			}
			// Each hit is cut in a loop, which removes only the tag characters and keeps what sat
			// between the tags. Every Cut also replaces the clipboard contents.
			what = begin;
			wd.ActiveDocument.Content.Select();
			WordSelection = targetRange.Application.Selection;
			find_start = WordSelection.Find;
			while ( find_start.Execute(ref what, ref varMissing, ref varMissing,
					ref varMissing, ref varMissing, ref varMissing, ref varMissing,
					ref varMissing, ref varMissing, ref varMissing, ref varMissing,
					ref varMissing, ref varMissing, ref varMissing, ref varMissing) )
				WordSelection.Cut();

			what = end;
			wd.ActiveDocument.Content.Select();
			WordSelection = targetRange.Application.Selection;
			find_end = WordSelection.Find;
			while ( find_end.Execute(ref what, ref varMissing, ref varMissing,
					ref varMissing, ref varMissing, ref varMissing, ref varMissing,
					ref varMissing, ref varMissing, ref varMissing, ref varMissing,
					ref varMissing, ref varMissing, ref varMissing, ref varMissing) )
				WordSelection.Cut();
		}

		/// <summary>
		/// Writes one EQ expression as a Word field and then edits its visible code in place.
		/// First, SubSup shorthand is expanded into EQ overstrike syntax. Next, the Sub, Sup and
		/// Sym call names are renamed to internal marker words, and the whole string is added as a
		/// field with its codes shown. The cursor then walks through that code, deleting each
		/// marker call and typing its arguments as real sub/superscript text or symbols. At the end
		/// the codes are hidden again.
		/// </summary>
		private void WriteMathEquation(Microsoft.Office.Interop.Word.Range targetRange, String strEq)
		{
			String strCmp;
			String strSub = "SubSup";
			String col1 = string.Empty;
			String col2 = string.Empty;
			String col3 = string.Empty;
			String col4 = string.Empty;

			object read = -1;
			object Ins = null;
			object FieldString = "Symbol";
			object UnicodeString = null;
			object symbolIndex = 1;
			object bias = 1;

			// This loop expands each "SubSup(" group. For example, "EQ xSubSup(i,2)y" becomes "EQ
			// x\o(Sub(,i),Sup(,2))y", and "SubSup(i)" without a comma becomes "Sub(,i)". It
			// repeats until no "SubSup" remains. The first ")" after the name ends the group, so
			// its arguments cannot contain parentheses.
			int start_dex = strEq.IndexOf(strSub);
			int col_start = 0;
			int col_end = 0;


			while ( start_dex >= 0 )
			{
				col1 = strEq.Substring(0, start_dex);
				col2 = strEq.Substring(start_dex);
				col_start = col2.IndexOf('(');
				col_end = col2.IndexOf(')');
				col3 = col2.Substring(col_start + 1, col_end - col_start - 1);
				col2 = col2.Substring(col_end + 1);
				col_start = col3.IndexOf(',');
				if ( col_start < 0 )
				{
					col4 = col3;
					col3 = "Sub(,";
					col3 = col3 + col4;
					col3 = col3 + ")";
				}
				else
				{
					col4 = col3.Substring(0, col_start);
					String col5 = col3.Substring(col_start + 1);
					col3 = "\\o(Sub(,";
					col3 = col3 + col4;
					col3 = col3 + "),";
					col3 = col3 + "Sup(,";
					col3 = col3 + col5;
					col3 = col3 + "))";
				}
				strEq = col1 + col3 + col2;
				start_dex = strEq.IndexOf(strSub);

			}
			// Doubled names are parked as placeholder words so the renames below cannot touch
			// them, and they are restored afterwards as single words. "SubSub(" comes out as a
			// literal "Sub(" in the field, "SupSup" as "Sup", "SymSym" as "Sym", and "Symbol"
			// returns unchanged.
			strCmp = strEq.Replace("SubSub", "RealSjqySSuubb");
			strCmp = strCmp.Replace("SupSup", "RealSjqySSuupp");
			strCmp = strCmp.Replace("SymSym", "RealSjqySSyymm");
			strCmp = strCmp.Replace("Symbol", "RealSjqySSyymmbBOOLl");

			// Each call name becomes a marker word that the walk below searches for. Renaming
			// "Sub(" first cannot swallow "Sub1(" or "Sub2(", because those strings do not contain
			// "Sub(".
			strCmp = strCmp.Replace("Sub(", "WriteSjqySSuubbScript(");
			strCmp = strCmp.Replace("Sup(", "WriteSjqySSuuppeerrScript(");
			strCmp = strCmp.Replace("Sub1(", "WriteSjqySSuubbScript1(");
			strCmp = strCmp.Replace("Sub2(", "WriteSjqySSuubbScript2(");
			strCmp = strCmp.Replace("Sup1(", "WriteSjqySSuuppeerrScript1(");
			strCmp = strCmp.Replace("Sup2(", "WriteSjqySSuuppeerrScript2(");
			strCmp = strCmp.Replace("Sym(", "WriteSjqySSyymmbBOOLl(");

			strCmp = strCmp.Replace("RealSjqySSuubb", "Sub");
			strCmp = strCmp.Replace("RealSjqySSuupp", "Sup");
			// The longer placeholder must be restored first. Restoring "RealSjqySSyymm" first
			// would turn the Symbol placeholder into "SymbBOOLl".
			strCmp = strCmp.Replace("RealSjqySSyymmbBOOLl", "Symbol");
			strCmp = strCmp.Replace("RealSjqySSyymm", "Sym");

			// The same trimmed string becomes both the field code in the document and the copy the
			// walk parses, so the two match character for character.
			Ins = strCmp = strCmp.Trim();

			WordSelection = targetRange.Application.Selection;
			Microsoft.Office.Interop.Word.Font targetFont = WordSelection.Font;
			// Type -1 is wdFieldEmpty, so Word keeps the code text exactly as given. ShowCodes
			// makes that text visible in the document so it can be edited character by character.
			WordField = WordSelection.Fields.Add(WordSelection.Range, ref read, ref Ins, ref varFalse);
			WordField.ShowCodes = true;

			char[] myChar = strCmp.ToCharArray();

			/////////////////////////////////////////////////////////////////////////
			//선택 범위를 시작점으로 이동
			object unit = WdUnits.wdCharacter;
			// The cursor moves left by the code length plus 2 characters, which puts it before the
			// code text that the walk counts from.
			object count = myChar.Length + 2;
			object Move = WdMovementType.wdMove;
			WordSelection.MoveLeft(ref unit, ref count, ref Move);
			//선택 지점을 이동
			strSub = "WriteSjqy";

			// count becomes the number of plain characters before the first marker word. For "EQ
			// x\o(WriteSjqySSuubbScript(,i),…" that is 7, for "EQ x\o(".
			start_dex = strCmp.IndexOf(strSub);
			if ( start_dex >= 0 )
			{
				myChar = strCmp.Substring(0, start_dex).ToCharArray();
				count = myChar.Length;
			}

			int nValue = 0;
			int nValue1 = 0;
			
			String tmpValue = string.Empty;
			// Each pass first steps over the plain text (count characters) and then handles one
			// marker call. The marker name and "(" are deleted, the arguments and ")" are read and
			// deleted, and the formatted result is typed in their place. strCmp is trimmed in step
			// with the document so that its indexes keep matching the code.
			while ( start_dex >= 0 )
			{
				col1 = col2 = string.Empty;
				// The names ending in 1 or 2 must be tested before the bare ...Script names
				// further down, because the bare names are prefixes of them.
				WordSelection.MoveRight(ref unit, ref count, ref Move);

				///////////////////////////////////////////////////////////////////////
				strCmp = strCmp.Substring(start_dex);
				//함수명 제거하기..
				if ( strCmp.StartsWith("WriteSjqySSuubbScript1") )
				{
					//Sub(첫번째 String, sub 숫자 또는 String 또는 유니코드)
					//Sub(123 또는 (,213))
					//Sub1(234,String) 
					//Sub1(234,숫자)
					//Sub1(234,Sym(숫자,51))
					start_dex = strCmp.IndexOf('(') + 1; //WriteSjqySSuubbScriptWriteSjqySSuubbScript 길이
					// Deletes the marker name and its "(". That is 23 characters for
					// "WriteSjqySSuubbScript1(".
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					//Sub1(234,Sym(숫자,51))처리 여부
					if ( strCmp.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						// A Sym call inside the first argument group is written first, in italics.
						// Its name and "(" are deleted, its arguments up to ")" are read and
						// deleted, and the symbol is then inserted.
						targetFont.Italic = 1;
						start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //만약 AA로 했다면 2가 나옴
						count = start_dex;
						WordSelection.Delete(ref unit, ref count);
						strCmp = strCmp.Substring(start_dex);

						start_dex = strCmp.IndexOf(')');	//String의 끝
						col1 = strCmp.Substring(0, start_dex);	//Symbol일 경우 Symbol의 Ascii 코드 또는 유니코드
						strCmp = strCmp.Substring(start_dex + 1);

						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						count = col1.ToCharArray().Length + 1;
						WordSelection.Delete(ref unit, ref count);

						// With a single number such as Sym(65), code 65 is inserted from the
						// Symbol font. With Sym(65,name), the text after the comma is passed as
						// InsertSymbol's font argument, and anything after a second comma is
						// ignored.
						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{	//유니코드가 없는 경우
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{	//유니코드가 있는 경우
							col2 = col1.Substring(0, start_dex);		//Symbol의 Ascii 코드 만
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);		//Symbol의 유니코드 만

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;
					}
					//Sub1(234,Sym(숫자,51)) 혹은 Sub1(234,String)를 Replace한 String이 다시 들어옴
					start_dex = strCmp.IndexOf(')');					//String의 끝
					// The rest of the group up to its ")" is read and deleted. "x,2)" deletes 4
					// characters and splits into the base "x" and the script "2". Without a comma,
					// the whole group is the base.
					count = strCmp.Substring(0, start_dex).ToCharArray().Length + 1;	//삭제
					WordSelection.Delete(ref unit, ref count);

					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						tmpValue = col1;
					}
					else
					{
						tmpValue = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = tmpValue;

					// Text that is not a whole number counts as 0, so words always take the text
					// path below.
					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					/////// ADD 100111 : ASCII code check
					if ( nValue > 1000 || nValue < -1000 )
					{
						// A base beyond ±1000 is inserted as a symbol code. For the script, values
						// strictly between -1000 and 1000 are typed as text. Sub1(x,2) types "x"
						// and a subscript "2", and Sub1(1234,5000) inserts two symbols. The value
						// 1000 itself is text as a base but a symbol code as a script.
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript1(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSubScript1(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript1(targetRange, col1, col2);
						else
							WriteSubScript1(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strCmp.StartsWith("WriteSjqySSuubbScript2") )
				{
					// Sub2 reads its arguments exactly like Sub1 and differs only in the dispatch
					// below.
					start_dex = strCmp.IndexOf('(') + 1; //WriteSjqySSuubbScriptWriteSjqySSuubbScript 길이
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					if ( strCmp.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;
						start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //만약 AA로 했다면 2가 나옴
						count = start_dex;
						WordSelection.Delete(ref unit, ref count);
						strCmp = strCmp.Substring(start_dex);

						start_dex = strCmp.IndexOf(')');
						col1 = strCmp.Substring(0, start_dex);
						strCmp = strCmp.Substring(start_dex + 1);

						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						count = col1.ToCharArray().Length + 1;
						WordSelection.Delete(ref unit, ref count);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;

					}

					start_dex = strCmp.IndexOf(')');
					count = strCmp.Substring(0, start_dex).ToCharArray().Length + 1;	//String	 OR int
					WordSelection.Delete(ref unit, ref count);


					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						tmpValue = col1;
					}
					else
					{
						tmpValue = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = tmpValue;

					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					// Here the base is always typed as text, and only the script can become a
					// symbol. Sub2(12,5000) types "12" followed by subscript symbol code 5000.
					if ( nValue1 < 1000 && nValue1 > -1000 )
					{
						WriteSubScript2(targetRange, col1, col2);
					}
					else
					{
						WriteSubScript2(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strCmp.StartsWith("WriteSjqySSuubbScript") )
				{
					// The bare Sub form is parsed like Sub1 and uses the same ±1000 rule.
					start_dex = strCmp.IndexOf('(') + 1; //WriteSjqySSuubbScriptWriteSjqySSuubbScript 길이
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					// Unlike the numbered forms, a nested Sym here is inserted without switching
					// italics on.
					if ( strCmp.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //만약 AA로 했다면 2가 나옴
						count = start_dex;
						WordSelection.Delete(ref unit, ref count);
						strCmp = strCmp.Substring(start_dex);

						start_dex = strCmp.IndexOf(')');
						col1 = strCmp.Substring(0, start_dex);	//Symbol일 경우 Symbol의 Ascii 코드 또는 유니코드
						strCmp = strCmp.Substring(start_dex + 1);

						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						count = col1.ToCharArray().Length + 1;
						WordSelection.Delete(ref unit, ref count);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
					}
					start_dex = strCmp.IndexOf(')');
					count = strCmp.Substring(0, start_dex).ToCharArray().Length + 1;	//String	 OR int
					WordSelection.Delete(ref unit, ref count);


					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						tmpValue = col1;
					}
					else
					{
						tmpValue = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = tmpValue;

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					/////// ADD 100111 : ASCII code check
					if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSubScript(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript(targetRange, col1, col2);
						else
							WriteSubScript(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strCmp.StartsWith("WriteSjqySSuuppeerrScript1") )
				{
					// Sup1, Sup2 and Sup mirror Sub1, Sub2 and Sub step for step, including the
					// nested-Sym handling and the ±1000 rule, but call the superscript writers.
					start_dex = strCmp.IndexOf('(') + 1;
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					if ( strCmp.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;
						start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //만약 AA로 했다면 2가 나옴
						count = start_dex;
						WordSelection.Delete(ref unit, ref count);
						strCmp = strCmp.Substring(start_dex);


						start_dex = strCmp.IndexOf(')');
						col1 = strCmp.Substring(0, start_dex);
						strCmp = strCmp.Substring(start_dex + 1);

						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						count = col1.ToCharArray().Length + 1;
						WordSelection.Delete(ref unit, ref count);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;
					}
					start_dex = strCmp.IndexOf(')');
					count = strCmp.Substring(0, start_dex).ToCharArray().Length + 1;	//String	 OR int
					WordSelection.Delete(ref unit, ref count);


					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						tmpValue = col1;
					}
					else
					{
						tmpValue = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = tmpValue;


					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					/////// ADD 100111 : ASCII code check
					if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript1(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSuperScript1(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript1(targetRange, col1, col2);
						else
							WriteSuperScript1(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}

				}
				else if ( strCmp.StartsWith("WriteSjqySSuuppeerrScript2") )
				{
					// As in Sub2, the base is always typed as text and only the script follows the
					// ±1000 rule.
					start_dex = strCmp.IndexOf('(') + 1;
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					if ( strCmp.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;
						start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //만약 AA로 했다면 2가 나옴
						count = start_dex;
						WordSelection.Delete(ref unit, ref count);
						strCmp = strCmp.Substring(start_dex);

						start_dex = strCmp.IndexOf(')');
						col1 = strCmp.Substring(0, start_dex);
						strCmp = strCmp.Substring(start_dex + 1);

						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						count = col1.ToCharArray().Length + 1;
						WordSelection.Delete(ref unit, ref count);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;
					}
					start_dex = strCmp.IndexOf(')');
					count = strCmp.Substring(0, start_dex).ToCharArray().Length + 1;	//String	 OR int
					WordSelection.Delete(ref unit, ref count);


					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						tmpValue = col1;
					}
					else
					{
						tmpValue = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = tmpValue;

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;


					// A script value of 1000 or more, or -1000 or less, is inserted as a
					// superscript symbol. Any other value is typed as text.
					if ( nValue1 < 1000 && nValue1 > -1000 )
					{
						WriteSuperScript2(targetRange, col1, col2);
					}
					else
					{
						WriteSuperScript2(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strCmp.StartsWith("WriteSjqySSuuppeerrScript") )
				{
					// Like the bare Sub form, a nested Sym inside Sup is not italicised.
					start_dex = strCmp.IndexOf('(') + 1;
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					if ( strCmp.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //만약 AA로 했다면 2가 나옴
						count = start_dex;
						WordSelection.Delete(ref unit, ref count);
						strCmp = strCmp.Substring(start_dex);

						start_dex = strCmp.IndexOf(')');
						col1 = strCmp.Substring(0, start_dex);
						strCmp = strCmp.Substring(start_dex + 1);

						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						count = col1.ToCharArray().Length + 1;
						WordSelection.Delete(ref unit, ref count);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
					}
					start_dex = strCmp.IndexOf(')');
					count = strCmp.Substring(0, start_dex).ToCharArray().Length + 1;	//String	 OR int
					WordSelection.Delete(ref unit, ref count);


					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						tmpValue = col1;
					}
					else
					{
						tmpValue = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = tmpValue;

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;


					/////// ADD 100111 : ASCII code check
					if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSuperScript(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript(targetRange, col1, col2);
						else
							WriteSuperScript(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strCmp.StartsWith("WriteSjqySSyymmbBOOLl") )
				{
					// A standalone Sym call has its name, arguments and ")" deleted, and the
					// symbol takes their place.
					start_dex = strCmp.IndexOf('(') + 1;	//삭제하기관련 //**만약 AA로 했다면 2가 나옴
					count = start_dex;
					WordSelection.Delete(ref unit, ref count);
					strCmp = strCmp.Substring(start_dex);

					start_dex = strCmp.IndexOf(')');
					col1 = strCmp.Substring(0, start_dex);
					strCmp = strCmp.Substring(start_dex + 1);

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					count = col1.ToCharArray().Length + 1;
					WordSelection.Delete(ref unit, ref count);

					start_dex = col1.IndexOf(',');
					// Sub- and superscript are cleared first, so a symbol that follows a script
					// sits on the baseline.
					WordSelection.Font.Superscript = 0;
					WordSelection.Font.Subscript = 0;
					if ( start_dex < 0 )
					{
						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
					}
					else
					{
						col2 = col1.Substring(0, start_dex);
						nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
						col2 = col1.Substring(start_dex + 1);

						start_dex = col2.IndexOf(',');
						if ( start_dex < 0 )
						{
							UnicodeString = col2;
							WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
						}
						else
						{
							UnicodeString = col2.Substring(0, start_dex);
							WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
						}
					}
				}

				// Looks for the next marker in what remains, and count becomes the plain text to
				// step over. After the Sub call in the example, ",WriteSjqySSuupp…" leaves count
				// at 1 (the comma). Text after the last call, such as ")y", stays in the code
				// unchanged.
				start_dex = strCmp.IndexOf(strSub);

				if ( start_dex >= 0 )
				{
					count = strCmp.Substring(0, start_dex).ToCharArray().Length;
				}

			}

			// 100111 : add for However, the value that you entered after running a program more than once.
			WordSelection.Fields.ToggleShowCodes();
			// Once the fields are switched back to results, the Selection is extended to the end
			// of its line.
			unit = WdUnits.wdParagraph;
			count = 1;
			unit = WdUnits.wdLine;
			Move = WdMovementType.wdExtend;
			WordSelection.EndKey(ref unit, ref Move);
		}

		/// <summary>
		/// Every writer works at the shared Selection. It clears sub- and superscript, writes the
		/// base, switches subscript on, writes the script and switches it off, so the formatting
		/// does not carry into text typed afterwards. String arguments are typed, and int arguments
		/// go through InsertSymbol with the font, Unicode and bias values the callers pass
		/// ("Symbol", 1, 1). This overload types both parts.
		/// </summary>
		private void WriteSubScript1(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, String strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Subscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// The base is inserted as a symbol code, and the script is typed as subscript text.
		/// </summary>
		private void WriteSubScript1(Microsoft.Office.Interop.Word.Range targetRange, int ascii, string strSub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// Both the base and the subscript are inserted as symbol codes.
		/// </summary>
		private void WriteSubScript1(Microsoft.Office.Interop.Word.Range targetRange, int ascii, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// The base is typed as text, and the subscript is inserted as a symbol code.
		/// </summary>
		private void WriteSubScript1(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, int ascii, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Subscript = 1;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// Sub2 calls whose script is a short value come here: both parts are typed, as in
		/// WriteSubScript1.
		/// </summary>
		private void WriteSubScript2(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, String strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Subscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// The int base is typed as decimal digits, not inserted as a symbol, so 12 types "12".
		/// </summary>
		private void WriteSubScript2(Microsoft.Office.Interop.Word.Range targetRange, int ascii, string strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(System.Convert.ToString(ascii));
			WordSelection.Font.Subscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// The base is typed as digits, and the subscript is inserted as a symbol code.
		/// </summary>
		private void WriteSubScript2(Microsoft.Office.Interop.Word.Range targetRange, int ascii, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(System.Convert.ToString(ascii));
			WordSelection.Font.Subscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// The base is typed as text, and the subscript is inserted as a symbol code. The walks use
		/// this for Sub2 calls whose script is beyond ±1000.
		/// </summary>
		private void WriteSubScript2(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Subscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// Plain Sub calls are routed to this family and Sub1 calls to WriteSubScript1. Both
		/// families produce the same formatting.
		/// </summary>
		private void WriteSubScript(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, String strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Subscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Subscript = 0;
		}

		private void WriteSubScript(Microsoft.Office.Interop.Word.Range targetRange, int ascii, string strSub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Subscript = 0;
		}

		private void WriteSubScript(Microsoft.Office.Interop.Word.Range targetRange, int ascii, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 0;
		}

		private void WriteSubScript(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Subscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Subscript = 0;
		}

		/// <summary>
		/// The superscript writers mirror the subscript ones and toggle Superscript instead of
		/// Subscript. This overload types both parts.
		/// </summary>
		private void WriteSuperScript1(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, String strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Superscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Superscript = 0;
		}

		/// <summary>
		/// The base is inserted as a symbol code, and the superscript is typed.
		/// </summary>
		private void WriteSuperScript1(Microsoft.Office.Interop.Word.Range targetRange, int ascii, string strSub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript1(Microsoft.Office.Interop.Word.Range targetRange, int ascii, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript1(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, int ascii, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Superscript = 1;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 0;
		}

		/// <summary>
		/// Sup2 calls with a short script end here: both parts are typed.
		/// </summary>
		private void WriteSuperScript2(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, String strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Superscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Superscript = 0;
		}

		/// <summary>
		/// The int base is typed as digits, and the superscript is typed after it.
		/// </summary>
		private void WriteSuperScript2(Microsoft.Office.Interop.Word.Range targetRange, int ascii, string strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(System.Convert.ToString(ascii));
			WordSelection.Font.Superscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript2(Microsoft.Office.Interop.Word.Range targetRange, int ascii, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(System.Convert.ToString(ascii));
			WordSelection.Font.Superscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript2(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Superscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 0;
		}

		/// <summary>
		/// Plain Sup calls are routed to this family and Sup1 calls to WriteSuperScript1.
		/// </summary>
		private void WriteSuperScript(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, String strSub)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Superscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript(Microsoft.Office.Interop.Word.Range targetRange, int ascii, string strSub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 1;
			WordSelection.TypeText(strSub);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript(Microsoft.Office.Interop.Word.Range targetRange, int ascii, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.InsertSymbol(ascii, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 0;
		}

		private void WriteSuperScript(Microsoft.Office.Interop.Word.Range targetRange, String strTxt, int sub, object objSymbol, object objUnicode, object objBias)
		{
			WordSelection = targetRange.Application.Selection;
			WordSelection.Font.Superscript = 0;
			WordSelection.Font.Subscript = 0;
			WordSelection.TypeText(strTxt);
			WordSelection.Font.Superscript = 1;
			WordSelection.InsertSymbol(sub, ref objSymbol, ref objUnicode, ref objBias);
			WordSelection.Font.Superscript = 0;
		}

		/// <summary>
		/// Types an "|SB|" math span straight at the Selection, without a field. It removes the
		/// leading "SB" and renames the call names as in WriteMathEquation. It then types the plain
		/// text before each call and writes the call as sub/superscript text or symbols, then types
		/// whatever follows the last call. Calls are consumed from the string only, so no
		/// characters are deleted in the document.
		/// </summary>
		private void WriteMathSymbol(Microsoft.Office.Interop.Word.Range targetRange, String strSymbol)
		{
			String strSub = "SB";

			int start_dex = strSymbol.IndexOf(strSub);
			if ( start_dex >= 0 )
			{
				// The first two characters are removed once "SB" occurs anywhere. For text coming
				// from MathTypeConvertion that is its leading "SB", so "SB Sub1(x,2)" becomes "
				// Sub1(x,2)".
				strSymbol = strSymbol.Remove(0, strSub.Length);
			}

			// Uses the same park, rename and restore sequence as WriteMathEquation, with the
			// longer Symbol placeholder restored before its prefix.
			strSymbol = strSymbol.Replace("SubSub", "RealSjqySSuubb");
			strSymbol = strSymbol.Replace("SupSup", "RealSjqySSuupp");
			strSymbol = strSymbol.Replace("SymSym", "RealSjqySSyymm");
			strSymbol = strSymbol.Replace("Symbol", "RealSjqySSyymmbBOOLl");

			strSymbol = strSymbol.Replace("Sub(", "WriteSjqySSuubbScript(");
			strSymbol = strSymbol.Replace("Sup(", "WriteSjqySSuuppeerrScript(");
			strSymbol = strSymbol.Replace("Sub1(", "WriteSjqySSuubbScript1(");
			strSymbol = strSymbol.Replace("Sub2(", "WriteSjqySSuubbScript2(");
			strSymbol = strSymbol.Replace("Sup1(", "WriteSjqySSuuppeerrScript1(");
			strSymbol = strSymbol.Replace("Sup2(", "WriteSjqySSuuppeerrScript2(");
			strSymbol = strSymbol.Replace("Sym(", "WriteSjqySSyymmbBOOLl(");

			strSymbol = strSymbol.Replace("RealSjqySSuubb", "Sub");
			strSymbol = strSymbol.Replace("RealSjqySSuupp", "Sup");
			strSymbol = strSymbol.Replace("RealSjqySSyymmbBOOLl", "Symbol");
			strSymbol = strSymbol.Replace("RealSjqySSyymm", "Sym");

			object FieldString = "Symbol";
			object UnicodeString = null;
			object symbolIndex = 1;
			object bias = 1;

			String col1 = string.Empty;
			String col2 = string.Empty;
			String col3 = string.Empty;
			String tmpValue = string.Empty;

			// All output goes to the Selection, and the italic switches below act on the font
			// object taken from it here.
			WordSelection = targetRange.Application.Selection;
			Microsoft.Office.Interop.Word.Font targetFont = WordSelection.Font;

			// For example, " Sub1(Sym(65),2)" is renamed to "
			// WriteSjqySSuubbScript1(WriteSjqySSyymmbBOOLl(65),2)". The loop types " ", inserts
			// symbol 65 in italics, then finds base "" and script "2" and types a subscript "2".
			start_dex = strSymbol.IndexOf("WriteSjqy");
			int nValue = 0;
			int nValue1 = 0;

			while ( start_dex >= 0 )
			{
				// Types the literal text ahead of the marker. Resetting col2 keeps a script from
				// the previous call from carrying into this one.
				col1 = strSymbol.Substring(0, start_dex); col2 = string.Empty;
				WordSelection.TypeText(col1);

				///////////////////////////////////////////////////////////////////////
				strSymbol = strSymbol.Substring(start_dex);
				//함수명 제거하기..
				if ( strSymbol.StartsWith("WriteSjqySSuubbScript1") )
				{
					start_dex = strSymbol.IndexOf('(') + 1; //WriteSjqySSuubbScriptWriteSjqySSuubbScript 길이
					strSymbol = strSymbol.Substring(start_dex);

					// Only the text up to the first ")" is checked for a nested Sym, so the Sym
					// has to be the group's first argument.
					if ( strSymbol.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;
						start_dex = strSymbol.IndexOf('(') + 1;	//**만약 AA로 했다면 2가 나옴
						strSymbol = strSymbol.Substring(start_dex);

						start_dex = strSymbol.IndexOf(')');
						col1 = strSymbol.Substring(0, start_dex);
						strSymbol = strSymbol.Substring(start_dex + 1);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;
					}

					// Next come the group's own arguments. In the worked example ",2)" gives base
					// "" and script "2", so only a subscript 2 follows the symbol.
					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);
					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						col3 = col1;
					}
					else
					{
						col3 = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = col3;
					// Uses the same ±1000 rule as the field walk: larger values become symbol
					// codes, and words and short numbers are typed.
					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					// 100111 : Add to check ASCII code
                    if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript1(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSubScript1(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript1(targetRange, col1, col2);
						else
							WriteSubScript1(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strSymbol.StartsWith("WriteSjqySSuubbScript2") )
				{
					// Sub2 is parsed like Sub1, and then only its script goes through the ±1000
					// rule.
					start_dex = strSymbol.IndexOf('(') + 1; 
					strSymbol = strSymbol.Substring(start_dex);

					if ( strSymbol.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;		
						start_dex = strSymbol.IndexOf('(') + 1;
						strSymbol = strSymbol.Substring(start_dex);

						start_dex = strSymbol.IndexOf(')');
						col1 = strSymbol.Substring(0, start_dex);
						strSymbol = strSymbol.Substring(start_dex + 1);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;		
					}

					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						col3 = col1;
					}
					else
					{
						col3 = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = col3;

					// The base is always typed, and a script beyond ±1000 is inserted as a
					// subscript symbol.
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
					if ( nValue1 < 1000 && nValue1 > -1000 )
					{
						WriteSubScript2(targetRange, col1, col2);
					}
					else
					{
						WriteSubScript2(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strSymbol.StartsWith("WriteSjqySSuubbScript") )
				{
					// The bare Sub form is handled like Sub1 except that a nested Sym is not
					// italicised.
					start_dex = strSymbol.IndexOf('(') + 1;
					strSymbol = strSymbol.Substring(start_dex);

					if ( strSymbol.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						start_dex = strSymbol.IndexOf('(') + 1;	
						strSymbol = strSymbol.Substring(start_dex);

						start_dex = strSymbol.IndexOf(')');
						col1 = strSymbol.Substring(0, start_dex);
						strSymbol = strSymbol.Substring(start_dex + 1);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
					}

					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						col3 = col1;
					}
					else
					{
						col3 = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = col3;

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

                    /////// 100111
					if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSubScript(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSubScript(targetRange, col1, col2);
						else
							WriteSubScript(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strSymbol.StartsWith("WriteSjqySSuuppeerrScript1") )
				{
					// Sup1, Sup2 and Sup below repeat the three Sub forms with superscript
					// writers.
					start_dex = strSymbol.IndexOf('(') + 1;
					strSymbol = strSymbol.Substring(start_dex);

					if ( strSymbol.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;		
						start_dex = strSymbol.IndexOf('(') + 1;	
						strSymbol = strSymbol.Substring(start_dex);

						start_dex = strSymbol.IndexOf(')');
						col1 = strSymbol.Substring(0, start_dex);
						strSymbol = strSymbol.Substring(start_dex + 1);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;		
					}

					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						col3 = col1;
					}
					else
					{
						col3 = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = col3;

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript1(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSuperScript1(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript1(targetRange, col1, col2);
						else
							WriteSuperScript1(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}

				}
				else if ( strSymbol.StartsWith("WriteSjqySSuuppeerrScript2") )
				{
					// As with Sub2, only the script of Sup2 can become a symbol.
					start_dex = strSymbol.IndexOf('(') + 1;
					strSymbol = strSymbol.Substring(start_dex);

					if ( strSymbol.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;		
						start_dex = strSymbol.IndexOf('(') + 1;	
						strSymbol = strSymbol.Substring(start_dex);

						start_dex = strSymbol.IndexOf(')');
						col1 = strSymbol.Substring(0, start_dex);
						strSymbol = strSymbol.Substring(start_dex + 1);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;		
					}

					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						col3 = col1;
					}
					else
					{
						col3 = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = col3;

					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					if ( nValue1 < 1000 && nValue1 > -1000 )
					{
						WriteSuperScript2(targetRange, col1, col2);
					}
					else
					{
						WriteSuperScript2(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strSymbol.StartsWith("WriteSjqySSuuppeerrScript") )
				{
					// Unlike the field walk, the bare Sup form here does italicise a nested Sym.
					start_dex = strSymbol.IndexOf('(') + 1;
					strSymbol = strSymbol.Substring(start_dex);

					if ( strSymbol.Split(')')[0].Contains("WriteSjqySSyymmbBOOLl") )
					{
						targetFont.Italic = 1;
						start_dex = strSymbol.IndexOf('(') + 1;	
						strSymbol = strSymbol.Substring(start_dex);

						start_dex = strSymbol.IndexOf(')');
						col1 = strSymbol.Substring(0, start_dex);
						strSymbol = strSymbol.Substring(start_dex + 1);

						start_dex = col1.IndexOf(',');
						if ( start_dex < 0 )
						{
							nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
							WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
						}
						else
						{
							col2 = col1.Substring(0, start_dex);
							nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
							col2 = col1.Substring(start_dex + 1);

							start_dex = col2.IndexOf(',');
							if ( start_dex < 0 )
							{
								UnicodeString = col2;
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
							else
							{
								UnicodeString = col2.Substring(0, start_dex);
								WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
							}
						}
						targetFont.Italic = 0;
					}

					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					if ( start_dex < 0 )
					{
						col3 = col1;
					}
					else
					{
						col3 = col1.Substring(0, start_dex);
						col2 = col1.Substring(start_dex + 1);
					}
					col1 = col3;

					nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
					nValue1 = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;

					if ( nValue > 1000 || nValue < -1000 )
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript(targetRange, nValue, col2, FieldString, symbolIndex, bias);
						else
							WriteSuperScript(targetRange, nValue, nValue1, FieldString, symbolIndex, bias);
					}
					else
					{
						if ( nValue1 < 1000 && nValue1 > -1000 )
							WriteSuperScript(targetRange, col1, col2);
						else
							WriteSuperScript(targetRange, col1, nValue1, FieldString, symbolIndex, bias);
					}
				}
				else if ( strSymbol.StartsWith("WriteSjqySSyymmbBOOLl") )
				{
					// A standalone Sym call: its arguments are read up to ")" and the symbol is
					// inserted on the baseline.
					start_dex = strSymbol.IndexOf('(') + 1;	
					strSymbol = strSymbol.Substring(start_dex);

					start_dex = strSymbol.IndexOf(')');
					col1 = strSymbol.Substring(0, start_dex);
					strSymbol = strSymbol.Substring(start_dex + 1);

					start_dex = col1.IndexOf(',');
					WordSelection.Font.Superscript = 0;
					WordSelection.Font.Subscript = 0;
					if ( start_dex < 0 )
					{
						nValue = Int32.TryParse(col1, out nValue1) ? Convert.ToInt32(col1) : 0;
						WordSelection.InsertSymbol(nValue, ref FieldString, ref symbolIndex, ref bias);
					}
					else
					{
						col2 = col1.Substring(0, start_dex);
						nValue = Int32.TryParse(col2, out nValue1) ? Convert.ToInt32(col2) : 0;
						col2 = col1.Substring(start_dex + 1);

						start_dex = col2.IndexOf(',');
						if ( start_dex < 0 )
						{
							UnicodeString = col2;
							WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
						}
						else
						{
							UnicodeString = col2.Substring(0, start_dex);
							WordSelection.InsertSymbol(nValue, ref UnicodeString, ref symbolIndex, ref bias);
						}
					}
				}
				else
				{
					// Types the whole remaining string when the text at the marker matches none of
					// the call names above.
					WordSelection.TypeText(strSymbol);
				}
				// Finds the next call. When none remains, the loop ends with strSymbol holding
				// only the trailing text.
				start_dex = strSymbol.IndexOf("WriteSjqy");
			}
			// Types the text after the last call, so " Sub1(x,2) end" finishes by typing " end".
			WordSelection.TypeText(strSymbol);
		}
	}
}
