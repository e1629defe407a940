// Stand-in for the Word and Office interop assemblies: the enumerations that the project uses,
// with Word's own values.
namespace Microsoft.Office.Core
{
	public enum MsoControlType { msoControlButton = 1 }
	public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
}

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// Each enum carries only a few of Word's members, so a value not listed here has no name in
	/// this stub.
	/// </summary>
	public enum WdUnits { wdCharacter = 1, wdWord = 2, wdParagraph = 4, wdLine = 5, wdStory = 6 }
	public enum WdMovementType { wdMove = 0, wdExtend = 1 }
	public enum WdBreakType { wdSectionBreakNextPage = 2, wdPageBreak = 7 }
	public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
	public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }
	public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0 }
	public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }
	public enum WdViewType { wdNormalView = 1, wdPrintView = 3 }
	public enum WdWordDialog { wdDialogFileSaveAs = 84 }
	public enum WdCaptionLabelID { wdCaptionFigure = -1, wdCaptionTable = -2 }
	public enum WdCaptionPosition { wdCaptionPositionAbove = 0, wdCaptionPositionBelow = 1 }
	public enum WdFindWrap { wdFindStop = 0 }
	public enum WdReplace { wdReplaceNone = 0 }
	public enum WdFieldType { wdFieldEmpty = -1, wdFieldSequence = 12, wdFieldTOC = 13, wdFieldPage = 33 }
	public enum WdRecoveryType { wdPasteDefault = 0 }
	public enum WdPageNumberAlignment { wdAlignPageNumberLeft = 0, wdAlignPageNumberCenter = 1, wdAlignPageNumberRight = 2 }
	public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
	public enum WdSaveFormat { wdFormatDocument = 0, wdFormatFilteredHTML = 10, wdFormatDocumentDefault = 16 }
	public enum WdOpenFormat { wdOpenFormatAuto = 0 }
	public enum WdBuiltinStyle { wdStyleNormal = -1, wdStyleHeading1 = -2, wdStyleHeading2 = -3, wdStyleHeading3 = -4, wdStyleHeading4 = -5,
		wdStyleHeading5 = -6, wdStyleHeading6 = -7, wdStyleHeading7 = -8, wdStyleHeading8 = -9, wdStyleHeading9 = -10 }
}
