/*
 * Hosts a Word instance through COM interop inside another program's window, with static entry
 * points that forward to one shared WordControl whose state is kept in static fields. LoadDocument
 * creates Word if needed and opens or creates the document. It then finds Word's top-level window,
 * reparents and resizes it, strips its system menu and adds a context-menu button that posts a
 * message to the parent. Word's events are redirected: closing is cancelled, documents the user
 * opens are reloaded through the same path, and saves go through MySaveAs; the deActivateEvents
 * flag turns this off while the control itself opens, saves or closes. Other entry points insert
 * content, headers, footers, page numbers, styles and tables of contents at the current selection,
 * and CloseControl saves unsaved work, restores the window and waits for Word's Quit event.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Win32;				//Registry

namespace BelveTo
{
	public partial class WordControl
	{

		/// <summary>
		/// Win32 values used below: menu flags for RemoveMenu, window message numbers and
		/// SetWindowPos flags.
		/// </summary>
		private const int MF_BYPOSITION = 0x400;
		private const int MF_REMOVE = 0x1000;
		private const int WM_QUIT = 0x0012;
		private const int WM_CLOSE = 0x0010;
		private const int WM_COMMAND = 0x0111;
		private const int WM_USER = 0x400;
		/// <summary>
		/// Custom message, WM_USER + 1, posted to the parent window when the context-menu button is
		/// clicked.
		/// </summary>
		private const int WU_TEMPLETE = 0x401;
		private const int SWP_DRAWFRAME = 0x0020;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOZORDER = 0x0004;

		//Word
		public static Microsoft.Office.Interop.Word.ApplicationClass wd = null;
		/// <summary>
		/// The single document the control works on; the content methods below read it or Word's
		/// current selection, so they need a successful load first.
		/// </summary>
		public static Microsoft.Office.Interop.Word.Document MyDocument = null;
		public static Microsoft.Office.Interop.Word.Range WordRange = null;
		/// <summary>
		/// Shared scratch range: EmbedWordInside_Managed stores the selection here, and the
		/// bookmark methods overwrite it with a bookmark's range.
		/// </summary>
		public static Microsoft.Office.Interop.Word.Range tempRange = null;
		public static Microsoft.Office.Interop.Word.WdSaveOptions WordWdSaveOption;
		public static Microsoft.Office.Interop.Word.Bookmark bookmark1 = null;
		public static Microsoft.Office.Interop.Word.Comments WordComments = null;
		public static Microsoft.Office.Interop.Word.Comment WordComment = null;
		public static Microsoft.Office.Interop.Word.Selection WordSelection = null ;
		public static Microsoft.Office.Interop.Word.Fields WordFields = null;
		public static Microsoft.Office.Interop.Word.Field WordField = null;

		//For Template
		public static Microsoft.Office.Core.CommandBarButton sendTemplete = null;

		/// <summary>
		/// Same field order as the Win32 RECT that GetWindowRect fills; width is right - left and
		/// height is bottom - top.
		/// </summary>
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string strclassName, string strWindowName);

		[DllImport("user32.dll")]
		private static extern IntPtr SetParent (IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("user32.dll")]
		private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
			int X, int Y, int cx, int cy, uint uFlags);

		[DllImport("user32.dll")]
		private static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int 
			Width, int Height, bool Repaint);

		//Word 메뉴 사용자 지정
		[DllImport("user32.dll")]
		private static extern int DrawMenuBar(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern int GetMenuItemCount(int hMenu	// handle for menu
			);

		[DllImport("user32.dll")]
		private static extern int GetSystemMenu(IntPtr hWnd, bool Revert);

		[DllImport("user32.dll")]
		private static extern int RemoveMenu(int hMenu,int nPosition,int wFlags);

		[DllImport("user32.dll")]
		public static extern int GetWindowRect(IntPtr hwnd, ref RECT rc);

		[DllImport("user32.dll")]
		public static extern int ScreenToClient(ref RECT rc);

		[DllImport("user32.dll")]
		public static extern IntPtr PostMessage(IntPtr hWnd,int msg,int wParam,int lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd,int msg,int wParam,int lParam);

		/// <summary>
		/// Used by RetrieveDocument to find a document that a running Word has registered.
		/// </summary>
		[DllImport("ole32.dll")]
		private static extern int GetRunningObjectTable(uint reserved, out IRunningObjectTable pprot);

		[DllImport("ole32.dll")]
		private static extern int CreateBindCtx(uint reserved, out IBindCtx pctx);

		[DllImport("user32.dll", SetLastError=true)]
		private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
		
		/// <summary>
		/// Handle of Word's main window; stays IntPtr.Zero until LoadDocument_sub finds it and goes
		/// back to zero in OnQuit, and KillWordProcess and the window calls depend on it.
		/// </summary>
		public static IntPtr wordWnd = new IntPtr();

		//memberVariables
		public static string filename = null;
		public static string mProdPath = null;
		public static string mProdInfo = null;
		public static string mModelPath = null;
		public static string mCulture = null;

		//ITEM 테이블
		public struct ITEM_TAG
		{
			public string sProductInfo;
			public string sCaption;
			public string sType;
			public string sFullPath;
			public string sExtInfo;
			public string sContents;
			public int iAppendFlag;
			public string sExt;
		};

		//General Setup
		public struct GEN_SETUP
		{
			public string sFontName;
			public int iSize;
			public bool bBold;
			public bool bItalic;
			/// <summary>
			/// ApplyRangeFont applies iUnderline only when it is 0 or more and iColor only when it
			/// is above -1, so -1 means keep the current value.
			/// </summary>
			public int iUnderline;
			public int iColor;
			public string sAlign;
			public string sPos;
			public int iShapeColor;
			/// <summary>
			/// When false after a setup item, Header and Footer return without writing anything.
			/// </summary>
			public bool bRepeat;
		};

		/// <summary>
		/// Word's window rectangle from before it was first embedded; captured once and used by
		/// CloseControl to give the window back its size.
		/// </summary>
		private static RECT oldWordPos = new RECT();
		/// <summary>
		/// Set when LoadDocument_sub collapsed the ribbon, so CloseControl toggles it back.
		/// </summary>
		private static bool bRibbonToggleStatus = false;

		/// <summary>
		/// While true, OnClose lets documents close and OnNewDoc does nothing; set around the
		/// control's own open, save and close work so Word's events do not act on it.
		/// </summary>
		private static bool deActivateEvents = false;
		/// <summary>
		/// Host window that Word is parented to and sized against; it is set only while still zero,
		/// so the first handle given is kept.
		/// </summary>
		private static IntPtr m_parentWnd = new IntPtr();
		private static int iParagraphCnt = 0;
		/// <summary>
		/// Copy of the last bVisiable argument: 0 means Word is embedded and shown, any other value
		/// means Word stays hidden.
		/// </summary>
		private static int ViewHiddenMode = 0;
		/// <summary>
		/// Index in CommandBars of the bar that received the export button, so OnQuit can find the
		/// button again.
		/// </summary>
		private static int contextMenuNumber=0;

		#region
		/// <summary>
		/// Boxed values kept for COM calls that take ref object parameters; varMissing tells Word
		/// to use its default for an argument.
		/// </summary>
		private static object varDummy = null;
		private static object varTrue = true;
		private static object varFalse = false;
		private static object varMissing = System.Type.Missing;
		private static object varUnit = WdUnits.wdParagraph;
		private static object varCount = 1;
		private static object varExtend = WdMovementType.wdMove;
        #endregion

		////////////////////////////////////////////
		public static WordControl myControl = null;

		/// <summary>
		/// Signalled by OnQuit; CloseControl waits on it so it returns only after Word has quit.
		/// </summary>
		private static ManualResetEvent quitEvent = new ManualResetEvent(false);

		/// <summary>
		/// Settings from the last SET item parsed by Embed_Setup; bSetupStatus turns true after the
		/// first one, and from then on Header, Footer and ApplyRangeFont use footerFont.
		/// </summary>
		private static bool bSetupApplyAll = false;
		private static int iTblStyle = 0;
		private static GEN_SETUP txtFont;
		private static GEN_SETUP imgCapFont;
		private static GEN_SETUP tblCapFont;
		private static GEN_SETUP tblHeaderFont;
		private static GEN_SETUP tblCellFont;
		private static GEN_SETUP footerFont;
		private static bool bSetupStatus = false;

		/////////////////////////////////////////////

		public static void TestMethod(string cMsg)
		{
			// Shows a fixed text and then the caller's text in two message boxes.
			String hi = "Receive Message success - BelveTo.dll";
			MessageBox.Show(hi);
			hi.Remove(0);
			MessageBox.Show(cMsg);
			cMsg.Remove(0);
		}

		/// <summary>
		/// Records the parent handle and creates Word, then returns wordWnd, which this call does
		/// not look up, so it is IntPtr.Zero unless an earlier load already found the window.
		/// </summary>
		public static IntPtr CreateWord(long hParentWnd, string FullPath, string ProdInfo, string ModelPath, string paraCulture)
		{
			m_parentWnd = new IntPtr(hParentWnd);
			if (myControl == null)
				myControl = new WordControl();

			myControl.CreateWord(FullPath, ProdInfo, ModelPath, paraCulture);
			return wordWnd;
		}

		/// <summary>
		/// Stores the paths and culture that LoadDocument_sub reuses when it has to recreate Word,
		/// then starts a new Word and attaches the handlers that redirect closing, opening, new
		/// documents, saving and quitting.
		/// </summary>
		public void CreateWord(string FullPath, string ProdInfo, string ModelPath, string paraCulture)
		{
			mProdPath = FullPath;
			mProdInfo = ProdInfo;
			mModelPath = ModelPath;
			mCulture = paraCulture;
			TC.INSTANCE.ChangeLanguage(mCulture);

			wd = new Microsoft.Office.Interop.Word.ApplicationClass();
			wd.DocumentBeforeClose += new ApplicationEvents4_DocumentBeforeCloseEventHandler(OnClose);
			wd.DocumentOpen += new ApplicationEvents4_DocumentOpenEventHandler(OnOpenDoc);
			wd.NewDocument += new ApplicationEvents4_NewDocumentEventHandler(OnNewDoc);
			// The Quit event below is attached through the ApplicationEvents4_Event interface,
			// because on ApplicationClass the name Quit also denotes a method.
			wd.DocumentBeforeSave += new ApplicationEvents4_DocumentBeforeSaveEventHandler(OnBeforeSave);
			((ApplicationEvents4_Event)wd).Quit += new ApplicationEvents4_QuitEventHandler(OnQuit);
		}

		/// <summary>
		/// The handle argument is not read; closing always acts on the shared Word instance.
		/// </summary>
		public static bool CloseControl(int hWnd)
		{
			if (myControl == null)
				myControl = new WordControl();

			return myControl.CloseControl();
		}

		/// <summary>
		/// Saves unsaved work to a file of its own, restores Word's window and ribbon, closes the
		/// document and quits Word, waiting for OnQuit before returning true; any exception,
		/// including a null document or Word instance, ends with false.
		/// </summary>
		public bool CloseControl()
		{
			bool dbResult = true;
			int nMajorVer = 0;

			try
			{
				// Major version from the first two characters of Version, for example "16.0" gives
				// 16; 12 or more selects .docx and the ribbon handling.
				nMajorVer = Convert.ToInt32(wd.Version.Substring(0, 2));
				if (!MyDocument.Saved)
				{
					// A name without a dot means a document never saved to disk, such as a fresh
					// blank one.
					int index = MyDocument.Name.IndexOf('.');
					String filePath = "";
					if (index == -1)
					{
						//새로운 문서(new file)의 경우 저장 대화상자를 표시하면 취소해도 파일이 저장되는 문서가 되어버리는 문제 때문에
						//저장할 폴더에 임시적으로 저장하여 사용자에게 보여준다.
						string modelPath = "";
						// A never-saved document gets a path in the model folder, or in the user's
						// Personal folder when the model path is blank.
						if (mModelPath.Trim() == "")
							modelPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
						else
							modelPath = mModelPath;
						string filename = MyDocument.FullName;
						string ext = ".doc";
						if (nMajorVer >= 12) ext = ".docx";
						filePath = modelPath + "\\" + filename + ext;
						bool bUsable = isUsableFile2(filePath);

						// isUsableFile2 is true when the path does not exist or opens for reading;
						// otherwise suffixes -1 to -50 are tried, e.g. Document1.docx, then
						// Document1-1.docx, and after 50 misses the last candidate is kept.
						for (int i = 1; i <= 50 && bUsable == false; ++i)
						{
							filename = MyDocument.FullName + "-" + i.ToString();
							filePath = modelPath + "\\" + filename + ext;

							bUsable = isUsableFile2(filePath);
						}
					}
					else
					{
						// An already saved document keeps its own path here, but is written to a
						// _temp copy below so the file it came from stays as it was.
						filePath = MyDocument.FullName;
					}						
					Object tempFilePath = filePath;
					Object format = null;

					// The format follows the extension: .docx and .doc map to Word formats, .hwp
					// to filtered HTML, anything else to Word's default; a saved C:\m\report.docx
					// is written as C:\m\report_temp.docx. A path shorter than five characters
					// makes Substring throw, which ends in false.
					if (filePath.Substring(filePath.Length - 5, 5).ToUpper().Equals(".DOCX"))
					{
						format = WdSaveFormat.wdFormatDocumentDefault;
						if (index != -1)
							tempFilePath = filePath.Substring(0, filePath.Length - 5) + "_temp.docx";
					}
					else if (filePath.Substring(filePath.Length - 4, 4).ToUpper().Equals(".DOC"))
					{
						format = WdSaveFormat.wdFormatDocument;
						if (index != -1)
							tempFilePath = filePath.Substring(0, filePath.Length - 4) + "_temp.doc";
					}
					else if (filePath.Substring(filePath.Length - 4, 4).ToUpper().Equals(".HWP"))
					{
						format = WdSaveFormat.wdFormatFilteredHTML;
						if (index != -1)
							tempFilePath = filePath.Substring(0, filePath.Length - 4) + "_temp.hwp";
					}
					else
					{
						format = varMissing;
					}

					MyDocument.SaveAs(ref tempFilePath, ref format, ref varMissing, ref varMissing, ref varMissing, 
						ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing, 
						ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing);

					// Shows the path the copy was written to, with texts taken from TC._K.
					MessageBox.Show(String.Format(TC._K("SAVED"), tempFilePath),
								TC._K("DYNAMIC_REPORT_GENERATOR"),
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}

				// From here OnClose must not cancel and OnNewDoc must not reload, or the close
				// below would be blocked.
				deActivateEvents = true;

				object closeOption = null;
				object doNotSaveChanges = false;

				// Word is hidden and returned to the size it had before embedding, with the ribbon
				// toggled back if the load collapsed it.
				wd.Visible = false;
				RECT rect = oldWordPos;
				MoveWindow(wordWnd, 0, 0, rect.right - rect.left, rect.bottom - rect.top, false);
				if (nMajorVer >= 12 && bRibbonToggleStatus)
					wd.ActiveWindow.ToggleRibbon();

				if (MyDocument != null) MyDocument.Close(ref closeOption, ref closeOption, ref closeOption);
				// Reset comes before Quit so a signal left from an earlier quit cannot release
				// WaitOne early; quitting without saving is fine because unsaved work was written
				// above.
				quitEvent.Reset();
				wd.Quit(ref doNotSaveChanges, ref closeOption, ref closeOption);
				quitEvent.WaitOne();
			}
			catch
			{
				dbResult = false;
			}

			return dbResult;
		}

		/// <summary>
		/// Attaches to a document already open in a running Word, found by file name in the Running
		/// Object Table, makes that Word the shared instance and brings it forward; with no match
		/// MyDocument becomes null and the rest is skipped.
		/// </summary>
		public static void LoadAtVSTO(string t_fileName)
		{
			if (myControl == null)
				myControl = new WordControl();

			MyDocument = myControl.RetrieveDocument(t_fileName);
            if (MyDocument == null) return;
            wd = (Microsoft.Office.Interop.Word.ApplicationClass)MyDocument.Application;
            wd.Visible = true;
            wd.Activate();
		}

		/// <summary>
		/// Walks the Running Object Table and returns the first entry whose display name contains
		/// fileName as a substring, cast to Document, or null if the cast fails; a failed table
		/// lookup or any exception gives null, and the finally block releases the table and
		/// enumerator on every path, the early returns included.
		/// </summary>
		private Document RetrieveDocument(string fileName)
		{
			IRunningObjectTable rot = null;
			IEnumMoniker monikers = null;

			try
			{
				IntPtr fetched=IntPtr.Zero;
				if (GetRunningObjectTable(0, out rot) != 0 || rot == null)
				{
					return null;
				}
				else
				{
					rot.EnumRunning(out monikers);
					monikers.Reset();

					IMoniker[] moniker = new IMoniker[1];
					// Next returns 0 while it yields a moniker; each bind context is released
					// right after its display name is read.
					while (monikers.Next(1, moniker, fetched) == 0)
					{
						IBindCtx bindCtx;
						CreateBindCtx(0, out bindCtx);
						String name;
						moniker[0].GetDisplayName(bindCtx, null, out name);
						Marshal.ReleaseComObject(bindCtx);

						if (name.IndexOf(fileName) != -1)
						{
							Object docObject;
							rot.GetObject(moniker[0], out docObject);
							return (docObject as Document);
						}
					}
				}
			}
			catch
			{
				return null;
			}

			finally
			{
				if (rot != null)
					Marshal.ReleaseComObject(rot);

				if (monikers != null)
					Marshal.ReleaseComObject(monikers);
			}

			return null;
		}

		//Word 문서 로딩

		public static IntPtr LoadDocument(long hParentWnd, string t_fileName, int bVisiable)
		{
			// Only the first parent handle is kept; later calls with another handle go on using
			// the first.
			if (m_parentWnd == IntPtr.Zero)
				m_parentWnd = new IntPtr(hParentWnd);

			if (myControl == null)
				myControl = new WordControl();

			// The boolean result of the load is not passed back; the caller gets wordWnd, which
			// keeps its value from any earlier load.
			myControl.LoadDocument_sub(m_parentWnd, t_fileName, bVisiable);

			return wordWnd;
		}

		/// <summary>
		/// Ends the process that owns wordWnd, found through its window's process id; nothing
		/// happens while no window has been found.
		/// </summary>
		public static void KillWordProcess()
		{
			if (wordWnd != IntPtr.Zero)
			{
				uint processId;
				GetWindowThreadProcessId(wordWnd, out processId);
				Process.GetProcessById((int)processId).Kill();
			}
		}

		/// <summary>
		/// Keeps the user from closing the document inside the host; only the control's own code,
		/// with deActivateEvents set, can close it.
		/// </summary>
		private void OnClose(Document doc, ref bool cancel)
		{
			if(!deActivateEvents)
				cancel = true;
		}

		private void OnOpenDoc(Document doc)
		{
			OnNewDoc(doc);
		}

		/// <summary>
		/// Word raises this for documents the user opens or creates in the embedded window; the
		/// document is closed and reloaded through LoadDocument_sub so it becomes MyDocument with
		/// the usual embedding steps. The flag stops the open or add inside LoadDocument_sub from
		/// re-entering here.
		/// </summary>
		private void OnNewDoc(Document doc)
		{
			if(!deActivateEvents)
			{
				deActivateEvents = true;

				object closeOption = null;
				string docFullName = string.Empty;
				// An empty Path means an unsaved document, which becomes an empty name and so a
				// new blank document on reload.
				if(!doc.Path.Equals(""))
					docFullName = doc.FullName;

				doc.Close(ref closeOption, ref closeOption, ref closeOption);

				LoadDocument_sub(m_parentWnd, docFullName, 0);

				deActivateEvents = false;
			}
		}

		/// <summary>
		/// Cancels Word's own save and runs MySaveAs instead, so the format is chosen by extension;
		/// errors are shown in a message box and not passed back to Word.
		/// </summary>
		private void OnBeforeSave(Document Doc, ref bool SaveAsUI, ref bool Cancel)
		{
			try
			{
				Cancel = true;
				WordSelection = wd.Application.Selection;
				MySaveAs(Doc, ref SaveAsUI);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// With SaveAsUI the Save As dialog opens with its name prefixed by the model folder, and a
		/// result of 0 means the user cancelled, so nothing more is saved. Without the dialog
		/// dlgResult stays 1 and the document is saved under its current full name, provided it has
		/// a path.
		/// </summary>
		private void MySaveAs(Document Doc, ref bool SaveAsUI)
		{
			String fullName = "";
			int dlgResult = 1;

			try
			{
				Microsoft.Office.Interop.Word.Dialog saveDialog = null;
				if(SaveAsUI)
				{
					saveDialog = wd.Application.Dialogs[WdWordDialog.wdDialogFileSaveAs];
					// Name is read and written by late binding through InvokeMember; e.g.
					// Document1 becomes the model folder path, a backslash and Document1.
					Type dialogType = typeof(Microsoft.Office.Interop.Word.Dialog);
					String dialogName = dialogType.InvokeMember("Name",
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty,
						null, saveDialog, null, CultureInfo.InvariantCulture).ToString();
					dialogName = mModelPath + "\\" + dialogName;
					dialogType.InvokeMember("Name",
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty,
						null, saveDialog, new object[] { dialogName }, CultureInfo.InvariantCulture);
					dlgResult = saveDialog.Show(ref varMissing);
				}

				// Saves again with the format picked from the file name's extension, since Word's
				// own save was cancelled in OnBeforeSave.
				if(dlgResult != 0 && !Doc.Path.Equals(""))
				{
					fullName = Doc.FullName;
					Object saveFileName = fullName;
					Object format = null;

					if (fullName.Substring(fullName.Length - 5, 5).ToUpper().Equals(".DOCX"))
						format = WdSaveFormat.wdFormatDocumentDefault;
					else if (fullName.Substring(fullName.Length - 4, 4).ToUpper().Equals(".DOC"))
						format = WdSaveFormat.wdFormatDocument;
					else if (fullName.Substring(fullName.Length - 4, 4).ToUpper().Equals(".HWP"))
						format = WdSaveFormat.wdFormatFilteredHTML;
					else
						format = varMissing;

					Doc.SaveAs(ref saveFileName, ref format, ref varMissing, ref varMissing, ref varMissing,
						ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing,
						ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing);

					// After an .hwp save the view is set back to print layout.
					if (fullName.Substring(fullName.Length - 4, 4).ToUpper().Equals(".HWP"))
						wd.ActiveWindow.ActivePane.View.Type = WdViewType.wdPrintView;
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Runs when Word quits: removes the export button from the context menu, clears the shared
		/// Word references and the window handle so the next load starts fresh, and signals
		/// quitEvent for CloseControl.
		/// </summary>
		private void OnQuit()
		{
			try
			{
				if (sendTemplete != null)
				{
					String oTag = "0";
					// The tag "0" matches the one AddPopUp gives the button; failures are ignored
					// so the reset below always runs.
					CommandBarControl commandBarCtl = wd.CommandBars[contextMenuNumber].FindControl(MsoControlType.msoControlButton, varMissing, oTag, varMissing, varMissing);
					if(commandBarCtl != null)
					{
						commandBarCtl.Visible = false;
						commandBarCtl.Delete(varTrue);
					}
				}
			}
			catch
			{
			}

			wd = null;
			MyDocument = null;
			WordRange = null;
			bookmark1 = null;
			wordWnd = new IntPtr();
			deActivateEvents = false;
			
			quitEvent.Set();
		}

		/// <summary>
		/// Checks that a file can be opened for reading and, for each reason it cannot, shows a
		/// message box with its own TC._K key; derived exception types are caught before their
		/// bases, as C# requires.
		/// </summary>
		public bool isUsableFile(string filepath)
		{
			FileStream fs = null;
			try
			{
				fs = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch(ArgumentNullException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_STATUS"));
				return false;
			}
			catch(ArgumentOutOfRangeException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_STATUS"));
				return false;
			}
			catch(ArgumentException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_STATUS"));
				return false;
			}
			catch(FileNotFoundException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_NOT_FOUND"));
				return false;
			}
			catch(PathTooLongException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_LONG_PATH"));
				return false;
			}
			catch(DirectoryNotFoundException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_NOT_FOUND_DIR"));
				return false;
			}
			catch(UnauthorizedAccessException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_STATUS"));
				return false;
			}
			catch(NotSupportedException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_FORMAT"));
				return false;
			}
			catch(IOException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_STATUS_CLOSE_FILE"));
				return false;
			}

			try
			{
				fs.Close();
			}
			catch(IOException)
			{
				MessageBox.Show(TC._K("ERROR_FILE_INVALID_STATUS"));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Silent variant used when choosing a name to save to: a missing file counts as usable
		/// because the name is free, an existing readable file also gives true, and every other
		/// failure gives false.
		/// </summary>
		public bool isUsableFile2(string filepath)
		{
			FileStream fs = null;
			try
			{
				fs = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch(ArgumentNullException)
			{
				return false;
			}
			catch(ArgumentOutOfRangeException)
			{
				return false;
			}
			catch(ArgumentException)
			{
				return false;
			}
			catch(FileNotFoundException)
			{
				return true;
			}
			catch(PathTooLongException)
			{
				return false;
			}
			catch(DirectoryNotFoundException)
			{
				return false;
			}
			catch(UnauthorizedAccessException)
			{
				return false;
			}
			catch(NotSupportedException)
			{
				return false;
			}
			catch(IOException)
			{
				return false;
			}

			try
			{
				fs.Close();
			}
			catch(IOException)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Loads a file, or a new blank document when t_filename is null or empty, into the shared
		/// Word and embeds its window: closes current documents, opens the new one, finds Word's
		/// window, reparents and sizes it when bVisiable is 0, strips the system menu, adds the
		/// export button and collapses a tall ribbon. After the first check, each failure returns
		/// false with deActivateEvents still true.
		/// </summary>
		public bool LoadDocument_sub(IntPtr hParentWnd, string t_filename, int bVisiable)
		{
			int i;
			if(t_filename != null && t_filename != "" && !isUsableFile(t_filename))	{ return false; }

			deActivateEvents = true;

			filename = t_filename;
			ViewHiddenMode = bVisiable;
			if(m_parentWnd == IntPtr.Zero)
				m_parentWnd = hParentWnd;

			// Word may be gone after OnQuit, so it is recreated from the values CreateWord stored.
			if(wd == null)
			{
				CreateWord(mProdPath, mProdInfo, mModelPath, mCulture);
			}

			// Closing all documents, not just MyDocument, leaves Word with only the one about to
			// be opened; errors here are ignored.
			if(MyDocument != null)
			{
				try
				{
					Object closeOption = null;
					wd.Documents.Close(ref closeOption, ref closeOption, ref closeOption);
				}
				catch
				{
				}
			}

			Object fileNameObj = filename;
			Object trueObj = true;
			Object falseObj = false;
			Object missing = System.Reflection.Missing.Value;
			try
			{
				if (wd == null)
				{
					throw new WordInstanceException();
				}
				if (wd.Documents == null)
				{
					throw new DocumentInstanceException();
				}
				if(wd != null && wd.Documents != null)
				{
					if(string.Compare(filename, "") == 0 || filename == null)
                    {
                        MyDocument = wd.Documents.Add(ref missing, ref missing, ref missing, ref missing);
                    }
					else
					{
						// Open arguments in order: no conversion prompt, not read-only, not added
						// to recent files, no revert; the format is detected automatically and the
						// window is visible.
						Object openFormat = WdOpenFormat.wdOpenFormatAuto;
						MyDocument = wd.Documents.Open(ref fileNameObj,ref falseObj, ref falseObj, ref falseObj, ref varMissing, ref varMissing,
							ref falseObj, ref varMissing, ref varMissing, ref openFormat, ref varMissing, ref trueObj, ref varMissing, ref varMissing, ref varMissing, ref varMissing);
					}
				}
				if(MyDocument == null)
				{
					throw new ValidDocumentException();
				}
			}
			catch(Exception e)
			{
				MessageBox.Show("Error: Document open" + e.Message);
				return false;
			}
			{
				// Word's top-level window has class OpusApp and a caption made of the document
				// caption plus a suffix that differs by version and licence state; each known form
				// is tried, then the bare caption, then any OpusApp window.
				if(wordWnd == IntPtr.Zero)
				{
					String strCaption = wd.ActiveWindow.Caption + " - Microsoft Word";
					wordWnd = FindWindow("OpusApp", strCaption);
					if(wordWnd == IntPtr.Zero)
					{
						strCaption = wd.ActiveWindow.Caption + " - Word";
						wordWnd = FindWindow("OpusApp", strCaption);
						if(wordWnd == IntPtr.Zero)
						{
							strCaption = wd.ActiveWindow.Caption + " [Compatibility Mode] - Microsoft Word (Product Activation Failed)";
							wordWnd = FindWindow("OpusApp", strCaption);
							if (wordWnd == IntPtr.Zero)
							{
								strCaption = wd.ActiveWindow.Caption + " - Microsoft Word non-commercial use";
								wordWnd = FindWindow("OpusApp", strCaption);
								if (wordWnd == IntPtr.Zero)
								{
									wordWnd = FindWindow("OpusApp", wd.ActiveWindow.Caption);
									if (wordWnd == IntPtr.Zero)
									{
										wordWnd = FindWindow("OpusApp", null);
									}
								}
							}
						}
					}
				}
				if(wordWnd == IntPtr.Zero)
				{
					MessageBox.Show("Error: Cannot Find Microsoft Word");
					return false;
				}
				// Only in embedded mode is Word made a child of the host window.
				if(bVisiable == 0)
				{
					try
					{
						SetParent(wordWnd, hParentWnd);
					}
					catch(Exception e)
					{
						MessageBox.Show("Error: SetParent " + e.Message);
					}
				}
				// InsertComment adds to this comment collection.
				WordComments = MyDocument.Comments;
			}
			try
			{
				// Rulers, screen tips and large buttons are turned off and print layout chosen; a
				// failure here ends the load with false.
				wd.ActiveWindow.DisplayScreenTips = false;
				wd.ActiveWindow.DisplayVerticalRuler = false;
				wd.ActiveWindow.DisplayRightRuler = false;
				wd.ActiveWindow.ActivePane.DisplayRulers = false;
				wd.ActiveWindow.Application.CommandBars.LargeButtons = false;
				wd.ActiveWindow.ActivePane.View.Type = WdViewType.wdPrintView;
			}
			catch
			{
				return false;
			}
			{
				try
				{
					// Removes the entries of Word's system menu from the highest position down to
					// 0, so positions not yet removed stay where they are; with 7 entries the loop
					// calls positions 7 down to 0.
					int pSysMenu = GetSystemMenu(wordWnd, false);
					if(pSysMenu>0)
					{
						int Count = GetMenuItemCount(pSysMenu);
						for(i = 0; i < Count+1; i++)
						{
							RemoveMenu(pSysMenu, Count-i, MF_BYPOSITION | MF_REMOVE);
						}
						DrawMenuBar(wordWnd);
					}
				}
				catch
				{
					return false;
				}

				try
				{
					if(bVisiable == 0)
					{
						// The original rectangle is taken only while oldWordPos has no right or
						// bottom above zero, i.e. on the first embedded load, so later loads do
						// not overwrite it with the embedded size.
						if (oldWordPos.right <= 0 && oldWordPos.bottom <= 0)
							GetWindowRect(wordWnd, ref oldWordPos);

                        // ReDrawWord reads the parent's rectangle, which fails if the host window
                        // is not shown yet, hence the message below.
                        ReDrawWord();
					}
				}
				catch
				{
					MessageBox.Show("Error: do not load the document into the control until the parent window is shown!");
					return false;
				}
			}

			if(ViewHiddenMode == 0)
				wd.Visible = true;

			// The button reference is cleared so the scan below adds a fresh button to the first
			// bar named Whole Table.
			sendTemplete = null;
			int nCmdCount = wd.ActiveWindow.Application.CommandBars.Count;
			for(int k = 1; k <= nCmdCount; k++)
			{
				try
				{
					String barName = wd.ActiveWindow.Application.CommandBars[k].Name;
					if(barName == "Whole Table" && sendTemplete == null)
					{
						contextMenuNumber = k;
						AddPopUp(k);
					}
					// The scan stops at the Ribbon bar, so a Whole Table bar listed after it is
					// not reached; a ribbon taller than 80 on version 12 or later is collapsed and
					// remembered for CloseControl.
					if (barName == "Ribbon")
					{
						if (wd.ActiveWindow.Application.CommandBars[k].Height > 80 && System.Convert.ToInt32(wd.Version.Substring(0, 2)) >= 12)
						{
							wd.ActiveWindow.ToggleRibbon();
							wd.ActiveWindow.ToggleShowAllReviewers();
							bRibbonToggleStatus = true;
						}
						break;
					}
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message);
				}
			}

			// embeded mode
			if(ViewHiddenMode == 0)
			{
				wd.ActiveWindow.SetFocus();

				DrawMenuBar(wordWnd);
			}

			deActivateEvents = false;

			return true;
		}

		/// <summary>
		/// Tells the host that the export button was chosen by posting WU_TEMPLETE to the parent
		/// window, without waiting for it.
		/// </summary>
		private void sendTemplete_Click(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			PostMessage(m_parentWnd, WM_USER, WU_TEMPLETE, 0);
		}

		/// <summary>
		/// Adds a button to command bar k; the last true argument marks it temporary, and the tag
		/// lets OnQuit find it again.
		/// </summary>
		private void AddPopUp(int k)
		{
			sendTemplete = (CommandBarButton)wd.CommandBars[k].Controls.Add(MsoControlType.msoControlButton, varMissing, varMissing, varMissing, varTrue);
			sendTemplete.Tag = "0";
			sendTemplete.Caption = TC._K("EXPORT_TEMPLETE");
			sendTemplete.Click += new _CommandBarButtonEvents_ClickEventHandler(sendTemplete_Click);
		}

		/// <summary>
		/// Returns false without touching findRange when the bookmark does not exist; otherwise
		/// points findRange at the bookmark's range and selects it.
		/// </summary>
		private bool FindContentsUseBookmark(string strBookMark, ref Microsoft.Office.Interop.Word.Range findRange)
		{
			if (!MyDocument.Bookmarks.Exists(strBookMark))
				return false;

			object oBookMark = strBookMark;
			findRange = MyDocument.Bookmarks.get_Item(ref oBookMark).Range;
			findRange.Select();
			return true;
		}

		public static void DocumentSave(string t_fileName)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.DocumentSave_Managed(t_fileName);
		}

		/// <summary>
		/// Saves under the given name only in hidden mode; in embedded mode the call does nothing.
		/// Events are switched off meanwhile so OnBeforeSave does not cancel this save.
		/// </summary>
		public void DocumentSave_Managed(string saveFileName)
		{
			Object fileNameObj = saveFileName;

			deActivateEvents = true;

			try
			{
				if(ViewHiddenMode != 0)
				{
					MyDocument.SaveAs(ref fileNameObj, ref varMissing, ref varMissing, ref varMissing, ref varMissing,
								ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing,
								ref varMissing, ref varMissing, ref varMissing, ref varMissing, ref varMissing);

				}	
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}

			deActivateEvents = false;
		}

		/// <summary>
		/// The argument is not read, and myControl must already exist.
		/// </summary>
		public static void ReDrawWord(int hParentWnd)
		{
			myControl.ReDrawWord();
		}

		/// <summary>
		/// Sizes Word's window to the parent's width and height at position 0,0; a parent spanning
		/// 100..900 by 50..650 gives 800 by 600.
		/// </summary>
		private void ReDrawWord()
		{
			RECT pr = new RECT();
			GetWindowRect(m_parentWnd, ref pr);

			MoveWindow(wordWnd, 0, 0, pr.right - pr.left, pr.bottom - pr.top, true);
		}

		/// <summary>
		/// Embeds the items, then hides field codes and moves the cursor to the end of the document
		/// so later content follows.
		/// </summary>
		public static int EmbedWordInside(int itemCnt, ImportCompareForm.ITEM_TAG[] IF_Contents)
		{
			IntPtr ipItemCnt = new IntPtr(itemCnt);
			int result = myControl.EmbedWordInside_Managed(ipItemCnt, IF_Contents);
			
			wd.ActiveWindow.View.ShowFieldCodes = false;

			Object unit = WdUnits.wdStory;
			wd.Selection.EndKey(ref unit, ref varMissing);

			return result;
		}

		/// <summary>
		/// Handles itemCnt items in order by their sType, where SET items only store settings for
		/// later items. The result is the 1-based position of the last failed item, or 0 if none
		/// failed, e.g. failures at items 2 and 4 give 4; an unknown type counts as failed.
		/// iParagraphCnt grows by one per item across calls.
		/// </summary>
		public int EmbedWordInside_Managed(IntPtr itemCnt, ImportCompareForm.ITEM_TAG[] IfContents)
		{
			bool dbRes = true;
			int result = 0;

			// save current selection
			tempRange = wd.Application.Selection.Range;

			for(int i = 0; i < itemCnt.ToInt32(); i++)
			{
				iParagraphCnt++;

				switch(IfContents[i].sType)
				{
					case "SET":
						dbRes = Embed_Setup(IfContents[i]);
						break;
					case "TXT":
						dbRes = Embed_Text(IfContents[i]);
						break;
					case "IMG":
						dbRes = Embed_Image(IfContents[i]);
						break;
					case "IFL":
						dbRes = Embed_Image_File(IfContents[i]);
						break;
					case "TBL":
						dbRes = Embed_Table(IfContents[i]);
						break;
					case "CHT":
						dbRes = Embed_Chart(IfContents[i]);
						break;
					case "TPL":
						dbRes = Embed_Table_Templet(IfContents[i]);
						break;
					default:
						dbRes = false;
						break;
				}

				if(dbRes == false)
				{
					result = i + 1;
				}
			}
			deActivateEvents = false;

			return result;
		}

		//ExportWordInside에서 다이얼로그를 넘겨서 뷰에서 바로 호출하던것을
		//여기서 다이얼로그를 생성하도록 하고 result에 대해 뷰에서 처리하게 수정함
		public static ImportCompareForm.ITEM_TAG[] ExportWordInside(int itemCnt, int viewFlag, ImportCompareForm.ITEM_TAG[] IF_Contents)
		{
			IntPtr ipItemCnt = new IntPtr(itemCnt);
			IntPtr ipViewFlag = new IntPtr(viewFlag);
			return myControl.ExportWordInside_Managed(ipItemCnt, ipViewFlag, IF_Contents);
		}

		/// <summary>
		/// Shows the compare dialog on the current document; OK returns its retStructure, any other
		/// result an empty array, and the form is disposed either way.
		/// </summary>
		public ImportCompareForm.ITEM_TAG[] ExportWordInside_Managed(IntPtr itemCnt, IntPtr NotCompViewFlag, ImportCompareForm.ITEM_TAG[] rcvContents)
		{
			ImportCompareForm.ITEM_TAG[] returnTags = null;

			ImportCompareForm OpenFD = new ImportCompareForm(MyDocument, rcvContents, NotCompViewFlag);
			if ( OpenFD.ShowDialog() == DialogResult.OK )
			{
				returnTags = OpenFD.retStructure;
			}
			else
			{
				returnTags = new ImportCompareForm.ITEM_TAG[0];
			}
			OpenFD.Dispose();
		
			return returnTags;
		}

		public static ImportCompareForm.ITEM_TAG[] ExportTemplete()
		{
			return myControl.ExportTemplete_Managed();
		}

		/// <summary>
		/// Writes the selection's Word XML, formatting included since the data-only flag is false,
		/// to TableTemplete.xml in the model folder, overwriting it as UTF-8, and returns one TPL
		/// item pointing at that file, with single spaces in the unused text fields.
		/// </summary>
		public ImportCompareForm.ITEM_TAG[] ExportTemplete_Managed()
		{
			WordSelection = wd.Application.Selection;
			string mySelection = WordSelection.Range.get_XML(false);
			string saveFilename = mModelPath + "\\TableTemplete.xml";
			using(StreamWriter sw = new StreamWriter(saveFilename, false, System.Text.Encoding.UTF8))
			{
				sw.Write(mySelection);
				sw.Close();
			}

			ImportCompareForm.ITEM_TAG[] returnTags = new ImportCompareForm.ITEM_TAG[1];
			returnTags[0].iAppendFlag = 0;
			returnTags[0].sCaption = " ";
			returnTags[0].sContents = " ";
			returnTags[0].sExt = " ";
			returnTags[0].sExtInfo = "WordExport";
			returnTags[0].sFullPath = saveFilename;
			returnTags[0].sProductInfo = "Word";
			returnTags[0].sType = "TPL";

			deActivateEvents = false;

			return returnTags;
		}

        //280자씩 잘라서 타이핑 하기
        private void SplitTypeText(Microsoft.Office.Interop.Word.Selection sel, String text) {
            //개행단위로 문자열을 잘라온다.
            char[] delimiter = {'\n'};
            // Text up to 280 characters is typed at once; longer text is typed line by line, each
            // line keeping its newline except the last.
            String[] result = text.Split(delimiter);
            String tempText;

            int nByteLimit = 280;

            if (text.Length <= nByteLimit) {
                sel.TypeText(text);
                return;
            }

            //잘라온 단위별로 280자씩 잘라 타이핑을 수행하고 마지막 단위가 아니면 끝에 개행을 붙여준다.
            for (int i = 0; i < result.Length; ++i) {
                tempText = (i < result.Length - 1) ? result[i] + '\n' : result[i];

                if (tempText.Length <= nByteLimit) {
                    sel.TypeText(tempText);
                    continue;
                }

                // A long line is typed in 280-character pieces: for 700 characters the loop types
                // 0..279, then 280..559 after it, then the last 140.
                String tempText1 = tempText.Substring(0, nByteLimit);           //앞 nByteLimit글자
                String tempText2 = tempText.Substring(nByteLimit);              //나머지

                while (tempText2.Length > nByteLimit) {
                    sel.TypeText(tempText1);								    //글자가 한글자라도 더 많으면 앞 nByteLimit글자를 타이핑
                    tempText1 = tempText2.Substring(0, nByteLimit); //새로운 앞 nByteLimit글자
                    tempText2 = tempText2.Substring(nByteLimit);    //나머지
                }

                sel.TypeText(tempText1);                                  //정해진 nByteLimit글자만큼 작성한 글을 남김

                if (tempText2.Length > 0)
                    sel.TypeText(tempText2);                              //nByteLimit글자 이하로 남은글이 있으면 타이핑
            }
        }

		/// <summary>
		/// Reads space-separated KEY=value options from contentsText to override the passed values,
		/// then applies them to the current selection, not to targetRange. For example
		/// FAMILY=MY*FONT SIZE=12.5 BOLD=TRUE gives font MY FONT, size 12.5 and bold 1; a '*'
		/// stands for a space in the font name.
		/// </summary>
		private void ToFontAttributeInText(Microsoft.Office.Interop.Word.Range targetRange, String contentsText,
			String AttrFontName, Single AttrFontSize, int AttrFontBold, int AttrFontItalic, int AttrFontUnderline, int AttrFontColor, String AttrFontAlign) {
				Microsoft.Office.Interop.Word.Selection sel = targetRange.Application.Selection;

				String str = String.Empty;
				Single tempSingle;

				int iPos = 0;
				int iTempInt = 0;

				// Upper-casing makes keys case-insensitive but also upper-cases the font name
				// value.
				contentsText = contentsText.ToUpper();

				if (contentsText != string.Empty) {

					iPos = contentsText.IndexOf("FAMILY=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "FAMILY=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						AttrFontName = str.Replace("*", " ");
					}

					iPos = contentsText.IndexOf("SIZE=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "SIZE=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						//12.5적용 가능하게 변경
						if (Single.TryParse(str, out tempSingle)) AttrFontSize = Single.Parse(str);
					}

					iPos = contentsText.IndexOf("BOLD=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "BOLD=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						AttrFontBold = str.Equals("TRUE") ? 1 : 0;
					}

					iPos = contentsText.IndexOf("ITALIC=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "ITALIC=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						AttrFontItalic = str.Equals("TRUE") ? 1 : 0;
					}

					iPos = contentsText.IndexOf("UNDERLINE=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "UNDERLINE=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						if (Int32.TryParse(str, out iTempInt)) AttrFontUnderline = Int32.Parse(str);
					}

					iPos = contentsText.IndexOf("ALIGN=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "ALIGN=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						AttrFontAlign = str;
					}

					iPos = contentsText.IndexOf("COLOR=");
					if (iPos >= 0) {
						str = contentsText.Substring(iPos + "COLOR=".Length);
						iPos = str.IndexOf(" ");
						if (iPos >= 0) {
							str = str.Substring(0, iPos);
						}
						if (Int32.TryParse(str, out iTempInt)) AttrFontColor = Int32.Parse(str);
					}
				}

				// Each value is applied only when in range: a non-empty name, size above 0, bold
				// and italic 0 or 1, underline 0 or more, color above -1; so -1 or empty leaves
				// the current value.
				if (AttrFontName != String.Empty) {
					sel.Font.Name = AttrFontName;
				}
				if (AttrFontSize > 0) {
					sel.Font.Size = AttrFontSize;
				}
				if (AttrFontBold == 0 || AttrFontBold == 1) {
					sel.Font.Bold = AttrFontBold;
				}
				if (AttrFontItalic == 0 || AttrFontItalic == 1) {
					sel.Font.Italic = AttrFontItalic;
				}
				if (AttrFontUnderline >= 0) {
					sel.Font.Underline = (Microsoft.Office.Interop.Word.WdUnderline)AttrFontUnderline;
				}
				if (AttrFontColor > -1) {
					sel.Font.Color = (Microsoft.Office.Interop.Word.WdColor)AttrFontColor;
				}
				if (AttrFontAlign != string.Empty) {
					switch (AttrFontAlign.ToUpper()) {
						case "LEFT":
							sel.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
							break;
						case "RIGHT":
							sel.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
							break;
						case "CENTER":
							sel.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
							break;
						// Any alignment word other than LEFT, RIGHT or CENTER justifies the
						// paragraph.
						default:
							sel.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
							break;
					}
				}
		}

		/// <summary>
		/// Stores the settings parsed from the item's contents in the static setup fields and
		/// always reports success; later headers, footers and ApplyRangeFont use them.
		/// </summary>
		private bool Embed_Setup(ImportCompareForm.ITEM_TAG ifContents)
		{
			SetupParse setupParse = new SetupParse(ifContents.sContents);

			bSetupApplyAll = setupParse.setupApplyAll;
			iTblStyle = setupParse.tableStyle;
			txtFont = setupParse.txtProperty;
			imgCapFont = setupParse.imgCapProperty;
			tblCapFont = setupParse.tblCapProperty;
			tblHeaderFont = setupParse.tblHeaderProperty;
			tblCellFont = setupParse.tblCellProperty;
			footerFont = setupParse.footerProperty;
			bSetupStatus = true;

			return true;
		}

		private void InsertComment(Microsoft.Office.Interop.Word.Range targetRange, string userComment)
		{
			object commentText = userComment;
			WordComment = WordComments.Add(targetRange, ref commentText);
		}

		private void insertBookMark(string bmk_Str, Microsoft.Office.Interop.Word.Range targetRange)
		{
			object bmkRange = targetRange;
			bookmark1 = MyDocument.Bookmarks.Add(bmk_Str, ref bmkRange);
		}

		public static void PageBreak()
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.PageBreakImpl();
		}

		/// <summary>
		/// Inserts a section break that starts a new page at the selection, not a plain page break.
		/// </summary>
		public void PageBreakImpl()
		{
			Microsoft.Office.Interop.Word.Selection sel = wd.Application.Selection;
			object breakType = WdBreakType.wdSectionBreakNextPage;
			sel.InsertBreak(ref breakType);
		}

		public static void LeftIndent(float fChar)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.LeftIndentImpl(fChar);
		}

		/// <summary>
		/// Sets the indent in character units and clears the point-based indent to 0.
		/// </summary>
		public void LeftIndentImpl(float fChar)
		{
			Microsoft.Office.Interop.Word.Selection sel = wd.Application.Selection;
			sel.ParagraphFormat.CharacterUnitLeftIndent = fChar;
			sel.ParagraphFormat.LeftIndent = 0f;
		}

		/// <summary>
		/// After a setup item whose footer settings have bRepeat false, headers are skipped; with
		/// no setup item yet they are always written.
		/// </summary>
		public static void Header(string strHeader)
		{
			if (bSetupStatus && !footerFont.bRepeat)
				return;

			if (myControl == null)
				myControl = new WordControl();
			myControl.HeaderImpl(strHeader);
		}

		private void HeaderImpl(string strHeader)
		{
			// Uses the primary header of the selection's first section; the font is applied to the
			// range before the text replaces its contents.
			Microsoft.Office.Interop.Word.Range headerRange = wd.Application.Selection.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
			if (bSetupStatus)
				ApplyRangeFont(headerRange);
			headerRange.Text = strHeader;
		}

		/// <summary>
		/// Formats a range with the footer settings from the last setup item; unlike the other
		/// values, bold and italic are always set, so false turns them off.
		/// </summary>
		private void ApplyRangeFont(Microsoft.Office.Interop.Word.Range wdRange)
		{
			if (!bSetupStatus)
				return;

			if (footerFont.sFontName != string.Empty)
			{
				wdRange.Font.Name = footerFont.sFontName;
			}
			if (footerFont.iSize > 0)
			{
				wdRange.Font.Size = footerFont.iSize;
			}
			wdRange.Font.Bold = (footerFont.bBold == true ? 1 : 0);
			wdRange.Font.Italic = (footerFont.bItalic == true ? 1 : 0);
			if (footerFont.iUnderline >= 0)
			{
				wdRange.Font.Underline = (WdUnderline)footerFont.iUnderline;
			}
			if (footerFont.iColor > -1)
			{
				wdRange.Font.Color = (WdColor)footerFont.iColor;
			}
			if (footerFont.sAlign != string.Empty)
			{
				switch (footerFont.sAlign.ToUpper())
				{
					case "LEFT":
						wdRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
						break;
					case "RIGHT":
						wdRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
						break;
					case "CENTER":
						wdRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
						break;
					default:
						wdRange.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphJustify;
						break;
				}
			}
		}

		/// <summary>
		/// Starts the file with the program the system associates with it, outside the embedded
		/// Word.
		/// </summary>
		public static void ExecuteWord(string srcDocName)
		{
			Process.Start(srcDocName);
		}

		public static void InsertText(string strBookMark, string strText)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.InsertTextImpl(strBookMark, strText);
		}

		/// <summary>
		/// Appends text right after the bookmark's range and leaves tempRange pointing at that
		/// range; a missing bookmark only shows a message box.
		/// </summary>
		private void InsertTextImpl(string strBookMark, string strText)
		{
			if (FindContentsUseBookmark(strBookMark, ref tempRange))
			{
				tempRange.InsertAfter(strText);
				return;
			}
			MessageBox.Show(TC._K("Cannot Find BOOK Mark"), "ERROR");
		}

		public static void ChangeText(string strBookMark, bool bBold, int iUnderline)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.ChangeTextImpl(strBookMark, bBold, iUnderline);
		}

		/// <summary>
		/// Sets bold and underline on the bookmark's range; iUnderline is cast straight to
		/// WdUnderline.
		/// </summary>
		private void ChangeTextImpl(string strBookMark, bool bBold, int iUnderline)
		{
			if (FindContentsUseBookmark(strBookMark, ref tempRange))
			{
				tempRange.Font.Bold = (bBold == true ? 1 : 0);
				tempRange.Font.Underline = (WdUnderline)iUnderline;
				return;
			}
			MessageBox.Show(TC._K("Cannot Find BOOK Mark"), "ERROR");
		}

		public static void Footer(string strFooter)
		{
			// Same rule as Header: skipped after a setup item whose footer settings have bRepeat
			// false.
			if (bSetupStatus && !footerFont.bRepeat)
				return;

			if (myControl == null)
				myControl = new WordControl();
			myControl.FooterImpl(strFooter);
		}

		private void FooterImpl(string strFooter)
		{
			Microsoft.Office.Interop.Word.Range footerRange = wd.Application.Selection.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
			if (bSetupStatus)
				ApplyRangeFont(footerRange);
			footerRange.Text = strFooter;
		}

		public static void SetupStyle(int nStyleNum)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.SetupStyleImpl(nStyleNum);
		}

		/// <summary>
		/// Maps 1..9 to Heading 1..9 and anything else to Normal; the built-in heading constants
		/// are negative and count down, so 3 gives wdStyleHeading1 - 2, which is Heading 3.
		/// </summary>
		public void SetupStyleImpl(int nStyleNum)
		{
			object style = WdBuiltinStyle.wdStyleNormal;
			if (nStyleNum >= 1 && nStyleNum <= 9)
				style = (WdBuiltinStyle)((int)WdBuiltinStyle.wdStyleHeading1 - (nStyleNum - 1));
			wd.Application.Selection.set_Style(ref style);
		}

		public static void InsertContents(int nLevel)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.InsertContentsImpl(nLevel);
		}

		/// <summary>
		/// Levels outside 1..9 become 3. Adds a table of contents at the selection built from
		/// heading styles 1 to nLevel, with right-aligned page numbers shown, hyperlinks, page
		/// numbers hidden in web view and outline levels used.
		/// </summary>
		private void InsertContentsImpl(int nLevel)
		{
			if (nLevel < 1 || nLevel > 9)
				nLevel = 3;

			Microsoft.Office.Interop.Word.Selection sel = wd.Application.Selection;
			object upperLevel = 1;
			object lowerLevel = nLevel;
			MyDocument.TablesOfContents.Add(sel.Range, ref varTrue, ref upperLevel, ref lowerLevel, ref varMissing, ref varMissing,
				ref varTrue, ref varTrue, ref varMissing, ref varTrue, ref varTrue, ref varTrue);
		}

		public static void UpdateContents()
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.UpdateContentsImpl();
		}

		/// <summary>
		/// Updates the first table of contents; the collection is 1-based and this throws when the
		/// document has none.
		/// </summary>
		private void UpdateContentsImpl()
		{
			MyDocument.TablesOfContents[1].Update();
		}

		public static void InsertPageNumber(int nHeaderFooter, int nAlignment, bool bFirstPage)
		{
			if (myControl == null)
				myControl = new WordControl();
			myControl.InsertPageNumberImpl(nHeaderFooter, nAlignment, bFirstPage);
		}

		/// <summary>
		/// Out-of-range values fall back to the footer and right alignment: nHeaderFooter 0 is the
		/// header, 1 the footer; nAlignment 0 is left, 1 center, 2 right. bFirstPage decides
		/// whether the number also shows on the first page, and the number goes into the primary
		/// header or footer of the selection's first section.
		/// </summary>
		private void InsertPageNumberImpl(int nHeaderFooter, int nAlignment, bool bFirstPage)
		{
			if (nHeaderFooter < 0 || nHeaderFooter > 1)
				nHeaderFooter = 1;
			if (nAlignment < 0 || nAlignment > 2)
				nAlignment = 2;

			Microsoft.Office.Interop.Word.Selection sel = wd.Application.Selection;
			object pageNumAlign = null;
			object firstPage = null;

			switch (nAlignment)
			{
				case 0:
					pageNumAlign = WdPageNumberAlignment.wdAlignPageNumberLeft;
					break;
				case 1:
					pageNumAlign = WdPageNumberAlignment.wdAlignPageNumberCenter;
					break;
				case 2:
				default:
					pageNumAlign = WdPageNumberAlignment.wdAlignPageNumberRight;
					break;
			}

			firstPage = bFirstPage ? varTrue : varFalse;

			switch (nHeaderFooter)
			{
				case 0:
					sel.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.Add(ref pageNumAlign, ref firstPage);
					break;
				case 1:
				default:
					sel.Sections[1].Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.Add(ref pageNumAlign, ref firstPage);
					break;
			}
		}

		public void pageSetup()
		{
		}
	}        
}
