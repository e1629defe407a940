/*
 * Shows a tabbed dialog of check-box lists (texts, images, image files, tables, charts) and turns
 * the ticked rows into an array of ITEM_TAG records, read through retStructure. The
 * constructor that takes a document and received parts stores them in static fields, and
 * FindBookMarkAtStructure later searches those parts by rebuilding bookmark names. Each list is
 * set up by its *ListViewSet method, which clears it, so that call must come before rows are
 * added. Rows tagged "DISABLE" are kept unchecked and unselected by the list event handlers, even
 * when a select-all box ticks every row. Every row must keep its texts in a fixed sub-item order,
 * because retStructure reads them by position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace BelveTo
{
    public partial class ImportCompareForm : Form
    {
        /// <summary>
        /// Managed copy of the pointer-based GEN_IFTAG record, with the same fields in the same
        /// order and each char pointer replaced by a string.
        /// </summary>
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

            /// <summary>
            /// Copies each null-terminated char buffer into a new managed string, so once
            /// construction ends the struct holds no pointer into the source record; iAppendFlag is
            /// copied as is. Every pointer in pp must address a readable, null-terminated buffer.
            /// </summary>
            public unsafe ITEM_TAG(GEN_IFTAG pp)
            {
                this.sProductInfo = new string(pp.sProductInfo);
                this.sCaption = new string(pp.sCaption);
                this.sType = new string(pp.sType);
                this.sFullPath = new string(pp.sFullPath);
                this.sExtInfo = new string(pp.sExtInfo);
                this.sContents = new string(pp.sContents);
                this.iAppendFlag = pp.iAppendFlag;
                this.sExt = new string(pp.sExt);
            }

            /// <summary>
            /// Lets a GEN_IFTAG be assigned straight to an ITEM_TAG variable by running the copying
            /// constructor above, so every buffer is read again on each conversion.
            /// </summary>
            public static implicit operator ITEM_TAG(GEN_IFTAG binary)
            {
                return new ITEM_TAG(binary);
            }
        }

        /// <summary>
        /// Holds the same record as ITEM_TAG but with raw char pointers, so it can only be used in
        /// unsafe code. Its field order, with iAppendFlag between sContents and sExt, matches
        /// ITEM_TAG.
        /// </summary>
        public unsafe struct GEN_IFTAG
        {
            public char* sProductInfo;
            public char* sCaption;
            public char* sType;
            public char* sFullPath;
            public char* sExtInfo;
            public char* sContents;
            public int iAppendFlag;
            public char* sExt;
        }

        /// <summary>
        /// These fields are static, so they are shared by every instance of the form, and whichever
        /// constructor call set them last wins.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Document RefDocument;
        public static Microsoft.Office.Interop.Word.Bookmarks RefBookMarks;
        /// <summary>
        /// The received parts that FindBookMarkAtStructure searches. The three-argument constructor
        /// sets them, and they must be non-null before that search runs, because its loop reads
        /// Length.
        /// </summary>
        public static ITEM_TAG[] contStruct;
        public static IntPtr iNotEqualViewFlag;
        
        /// <summary>
        /// Builds the controls and captions but leaves the static document and parts untouched, so
        /// those keep whatever an earlier constructor stored.
        /// </summary>
        public ImportCompareForm()
        {
            InitializeComponent();
            TranslateResourceName();
        }

        /// <summary>
        /// Stores the document and the received parts for the bookmark lookup.
        /// TranslateResourceName runs after InitializeComponent because it writes to controls that
        /// InitializeComponent creates.
        /// </summary>
        public ImportCompareForm(Microsoft.Office.Interop.Word.Document interfaceDocument, ITEM_TAG[] rcvContents, IntPtr ViewFlag)
        {
            // Form  세팅
            InitializeComponent();
            RefDocument = interfaceDocument;
            contStruct = rcvContents;
            iNotEqualViewFlag = ViewFlag;
            TranslateResourceName();
        }

        /// <summary>
        /// Sets the captions and the five lists up, then lists each bookmark named
        /// product_type_extinfo on the tab of its type. A row holds the received part's caption
        /// (or the extension info), the remarks that FindBookMarkAtStructure gives, the product and
        /// the extension info; a bookmark with no received part is tagged "DISABLE".
        /// </summary>
        private void ImportCompareForm_Load(object sender, EventArgs e)
        {
            ButtonCaptionSet();
            TextListViewSet();
            ImageListViewSet();
            ImageFileListViewSet();
            TableListViewSet();
            ChartListViewSet();

            string[] types = { "TXT", "IMG", "IFL", "TBL", "CHT" };
            ListView[] lists = { Text_listView1, Image_listView1, ImageFile_listView1, Table_listView1, Chart_listView1 };

            RefBookMarks = RefDocument.Bookmarks;
            foreach (Word.Bookmark bookMark in RefBookMarks)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    int iPos = bookMark.Name.IndexOf("_" + types[i] + "_");
                    if (iPos <= 0) continue;

                    string sProduct = bookMark.Name.Substring(0, iPos);
                    string sExtInfo = bookMark.Name.Substring(iPos + types[i].Length + 2);
                    string sCaption = sExtInfo;
                    string sRemarks = FindBookMarkAtStructure(bookMark.Name);
                    foreach (ITEM_TAG part in contStruct)
                    {
                        if (part.sProductInfo + "_" + part.sType + "_" + part.sExtInfo.Replace(" ", "_") == bookMark.Name)
                        {
                            sExtInfo = part.sExtInfo;
                            if (part.sCaption.Trim() != "") sCaption = part.sCaption;
                        }
                    }

                    ListViewItem lItem = new ListViewItem(new string[] { sCaption, sRemarks, sProduct, sExtInfo });
                    if (sRemarks == "NONE") lItem.Tag = "DISABLE";
                    lists[i].Items.Add(lItem);
                    break;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// For each received part, builds the name product_type_extinfo and compares it with
        /// docBookMarkName. It returns "NONE" when no part matches and an empty string on the first
        /// match. For example, product "P1", type "TBL" and extension info "Sales Total" give
        /// "P1_TBL_Sales_Total".
        /// </summary>
        public string FindBookMarkAtStructure(string docBookMarkName)
        {
            bool bFind = false;
            for (int i = 0; i < contStruct.Length; i++)
            {
                // Only spaces in the extension info become underscores; spaces in the product or
                // type are kept as they are.
                string parseExt = contStruct[i].sExtInfo.Replace(" ", "_");
                string tmpctrlbookmarkname = contStruct[i].sProductInfo + "_" + contStruct[i].sType + "_" + parseExt;
                // string.Equals is ordinal and case-sensitive, so "p1_TBL_X" does not match
                // "P1_TBL_X".
                if (tmpctrlbookmarkname.Equals(docBookMarkName))
                {
                    bFind = true;
                    break;
                }
            }

            // An empty contStruct skips the loop entirely and gives "NONE".
            if (bFind == false) return "NONE";
            return "";
        }

        /// <summary>
        /// The designer makes button1 the AcceptButton with DialogResult OK and button2 the
        /// CancelButton with DialogResult Cancel, so Enter and Escape close the dialog with those
        /// results. The captions come from TC._K with the keys "REGENERATE" and "CANCEL".
        /// </summary>
        public void ButtonCaptionSet()
        {
            button1.Text = TC._K("REGENERATE");
            button2.Text = TC._K("CANCEL");
        }

        /// <summary>
        /// Columns 0 to 3 hold caption or extension, remarks, product and extension info.
        /// retStructure takes the product from sub-item 2 and the extension info from sub-item 3,
        /// so a row built as {"A", "note", "P1", "X"} yields product "P1" and extension info "X".
        /// </summary>
        public void TextListViewSet()
        {
            ColumnHeader[] column = {
                                     new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader()
                                 };
            column[0].Text = "Capt. or Ext.";
            column[0].Width = 180;
            column[1].Text = "Remarks";
            column[1].Width = 200;
            column[2].Text = "Product";
            column[2].Width = 100;
            column[3].Text = "Extention Info.";
            column[3].Width = 180;

            // Clear removes both the rows and the columns, so calling this on a filled list
            // empties it.
            Text_listView1.Clear();
            Text_listView1.Columns.AddRange(column);
            Text_listView1.HeaderStyle = ColumnHeaderStyle.Clickable;
            Text_listView1.FullRowSelect = true;
            Text_listView1.MultiSelect = false;
            // In List view only each row's first text is drawn and the headers are hidden; the
            // columns and header style only take effect if View becomes Details.
            Text_listView1.View = System.Windows.Forms.View.List;
            // The check boxes are the state that the Selected*Count properties and retStructure
            // read.
            Text_listView1.CheckBoxes = true;
        }

        /// <summary>
        /// Same layout as the text list except for the first column's caption and width, and a
        /// header that ignores clicks.
        /// </summary>
        public void ImageListViewSet()
        {
            ColumnHeader[] column = {
                                     new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader()
                                 };
            column[0].Text = "Extention Info.";
            column[0].Width = 220;
            column[1].Text = "Remarks";
            column[1].Width = 200;
            column[2].Text = "Product";
            column[2].Width = 100;
            column[3].Text = "Extention Info.";
            column[3].Width = 180;

            Image_listView1.Clear();
            Image_listView1.Columns.AddRange(column);
            Image_listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            Image_listView1.FullRowSelect = true;
            Image_listView1.MultiSelect = false;
            Image_listView1.View = System.Windows.Forms.View.List;
            Image_listView1.CheckBoxes = true;
        }

        /// <summary>
        /// Same setup as the image list; checked rows here become "IFL" entries.
        /// </summary>
        public void ImageFileListViewSet()
        {
            ColumnHeader[] column = {
                                     new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader()
                                 };
            column[0].Text = "Extention Info.";
            column[0].Width = 220;
            column[1].Text = "Remarks";
            column[1].Width = 200;
            column[2].Text = "Product";
            column[2].Width = 100;
            column[3].Text = "Extention Info.";
            column[3].Width = 180;

            ImageFile_listView1.Clear();
            ImageFile_listView1.Columns.AddRange(column);
            ImageFile_listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            ImageFile_listView1.FullRowSelect = true;
            ImageFile_listView1.MultiSelect = false;
            ImageFile_listView1.View = System.Windows.Forms.View.List;
            ImageFile_listView1.CheckBoxes = true;
        }

        /// <summary>
        /// Same setup for the table tab; checked rows become "TBL" entries.
        /// </summary>
        public void TableListViewSet()
        {
            ColumnHeader[] column = {
                                     new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader()
                                 };
            column[0].Text = "Extention Info.";
            column[0].Width = 220;
            column[1].Text = "Remarks";
            column[1].Width = 200;
            column[2].Text = "Product";
            column[2].Width = 100;
            column[3].Text = "Extention Info.";
            column[3].Width = 180;

            Table_listView1.Clear();
            Table_listView1.Columns.AddRange(column);
            Table_listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            Table_listView1.FullRowSelect = true;
            Table_listView1.MultiSelect = false;
            Table_listView1.View = System.Windows.Forms.View.List;
            Table_listView1.CheckBoxes = true;
        }
        
        /// <summary>
        /// Same setup for the chart tab; checked rows become "CHT" entries.
        /// </summary>
        public void ChartListViewSet()
        {
            ColumnHeader[] column = {new ColumnHeader(), new ColumnHeader(), new ColumnHeader(), new ColumnHeader()};
            column[0].Text = "Extention Info.";
            column[0].Width = 220;
            column[1].Text = "Remarks";
            column[1].Width = 200;
            column[2].Text = "Product";
            column[2].Width = 100;
            column[3].Text = "Extention Info.";
            column[3].Width = 180;

            Chart_listView1.Clear();
            Chart_listView1.Columns.AddRange(column);
            Chart_listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            Chart_listView1.FullRowSelect = true;
            Chart_listView1.MultiSelect = false;
            Chart_listView1.View = System.Windows.Forms.View.List;
            Chart_listView1.CheckBoxes = true;
        }

        /// <summary>
        /// Copies the select-all box's state onto every text row. Each change raises the list's
        /// ItemChecked event, whose handler unchecks rows tagged "DISABLE" again, so those rows
        /// stay out of the selection.
        /// </summary>
        private void TextItem_checkBox1_Click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if this handler is attached to anything other
            // than a CheckBox.
            CheckBox chBox1 = (CheckBox)sender;
            ListViewItem lItem;

            for (int i =0; i< Text_listView1.Items.Count; i++)
            {
                lItem = Text_listView1.Items[i];
                lItem.Checked = chBox1.Checked;
            }
        }

        /// <summary>
        /// Same select-all logic for the image list.
        /// </summary>
        private void ImageItem_checkBox1_Click(object sender, EventArgs e)
        {
            CheckBox chBox1 = (CheckBox)sender;
            ListViewItem lItem;

            for (int i = 0; i < Image_listView1.Items.Count; i++)
            {
                lItem = Image_listView1.Items[i];
                lItem.Checked = chBox1.Checked;
            }
        }

        /// <summary>
        /// Same select-all logic for the image file list.
        /// </summary>
        private void ImageFileItem_checkBox1_Click(object sender, EventArgs e)
        {
            CheckBox chBox1 = (CheckBox)sender;
            ListViewItem lItem;

            for (int i = 0; i < ImageFile_listView1.Items.Count; i++)
            {
                lItem = ImageFile_listView1.Items[i];
                lItem.Checked = chBox1.Checked;
            }
        }

        /// <summary>
        /// Same select-all logic for the table list.
        /// </summary>
        private void TableItem_checkBox1_Click(object sender, EventArgs e)
        {
            CheckBox chBox1 = (CheckBox)sender;
            ListViewItem lItem;

            for (int i = 0; i < Table_listView1.Items.Count; i++)
            {
                lItem = Table_listView1.Items[i];
                lItem.Checked = chBox1.Checked;
            }
        }

        /// <summary>
        /// Same select-all logic for the chart list.
        /// </summary>
        private void ChartItem_checkBox1_Click(object sender, EventArgs e)
        {
            CheckBox chBox1 = (CheckBox)sender;
            ListViewItem lItem;

            for (int i = 0; i < Chart_listView1.Items.Count; i++)
            {
                lItem = Chart_listView1.Items[i];
                lItem.Checked = chBox1.Checked;
            }
        }

        /// <summary>
        /// Counts the checked text rows on every read. Nothing is cached, so the value always
        /// follows the current check state.
        /// </summary>
        public int SelectedTextItemCount
        {
            get
            {
                int iCount = 0;
                for (int i = 0; i < Text_listView1.Items.Count; i++)
                {
                    if (Text_listView1.Items[i].Checked == true) iCount+=1;
                }
                return iCount;
            }
        }

        public int SelectedImageItemCount
        {
            get
            {
                int iCount = 0;
                for (int i = 0; i < Image_listView1.Items.Count; i++)
                {
                    if (Image_listView1.Items[i].Checked == true) iCount += 1;
                }
                return iCount;
            }
        }

        public int SelectedImageFileItemCount
        {
            get
            {
                int iCount = 0;
                for (int i = 0; i < ImageFile_listView1.Items.Count; i++)
                {
                    if (ImageFile_listView1.Items[i].Checked == true) iCount += 1;
                }
                return iCount;
            }
        }

        public int SelectedTableItemCount
        {
            get
            {
                int iCount = 0;
                for (int i = 0; i < Table_listView1.Items.Count; i++)
                {
                    if (Table_listView1.Items[i].Checked == true) iCount += 1;
                }
                return iCount;
            }
        }

        public int SelectedChartItemCount
        {
            get
            {
                int iCount = 0;
                for (int i = 0; i < Chart_listView1.Items.Count; i++)
                {
                    if (Chart_listView1.Items[i].Checked == true) iCount += 1;
                }
                return iCount;
            }
        }

        /// <summary>
        /// Sum of the five per-list counts. retStructure sizes its array with this value, so it
        /// must count exactly the rows that retStructure copies.
        /// </summary>
        public int SelectedTotViewItemCount
        {
            get
            {
                return SelectedTextItemCount + SelectedImageItemCount + SelectedTableItemCount + SelectedChartItemCount + SelectedImageFileItemCount;
            }
        }

        /// <summary>
        /// Builds a fresh array on every read: text rows first, then image, image file, table and
        /// chart rows, each in list order. With two checked text rows and one checked chart row,
        /// the length is 3; indices 0 and 1 hold "TXT" entries and index 2 holds the "CHT" entry.
        /// With nothing checked, the array is empty.
        /// </summary>
        public ITEM_TAG[] retStructure
        {
            get
            {
                // iArrayIndex ends up equal to this length only if no check state changes between
                // counting and copying.
                ITEM_TAG[] rStruct = new ITEM_TAG[SelectedTotViewItemCount];
                // One working record is reused for every row, and each loop sets all of its string
                // fields before storing it.
                ITEM_TAG tmpITEM = new ITEM_TAG();
                int i, iArrayIndex = 0;

                for (i = 0; i < Text_listView1.Items.Count; i++)
                {
                    if (Text_listView1.Items[i].Checked == true)
                    {
                        // Product from sub-item 2 and extension info from sub-item 3 are the same
                        // pair that FindBookMarkAtStructure joins with the type to form a bookmark
                        // name.
                        tmpITEM.sProductInfo = Text_listView1.Items[i].SubItems[2].Text;
                        tmpITEM.sType = "TXT";
                        tmpITEM.sExtInfo = Text_listView1.Items[i].SubItems[3].Text;
                        // Text entries carry a single space as their caption, while the other
                        // types take sub-item 0.
                        tmpITEM.sCaption = " ";
                        tmpITEM.sContents = " ";
                        tmpITEM.sExt = " ";
                        tmpITEM.sFullPath = " ";

                        rStruct[iArrayIndex++] = tmpITEM;
                    }
                }

                // Image rows take their caption from sub-item 0 and get type "IMG".
                for (i = 0; i < Image_listView1.Items.Count; i++)
                {
                    if (Image_listView1.Items[i].Checked == true)
                    {
                        tmpITEM.sProductInfo = Image_listView1.Items[i].SubItems[2].Text;
                        tmpITEM.sType = "IMG";
                        tmpITEM.sExtInfo = Image_listView1.Items[i].SubItems[3].Text;
                        tmpITEM.sCaption = Image_listView1.Items[i].SubItems[0].Text;
                        tmpITEM.sContents = " ";
                        tmpITEM.sExt = " ";
                        tmpITEM.sFullPath = " ";

                        rStruct[iArrayIndex++] = tmpITEM;
                    }
                }

                // Image file rows get type "IFL" and follow the same sub-item layout.
                for (i = 0; i < ImageFile_listView1.Items.Count; i++)
                {
                    if (ImageFile_listView1.Items[i].Checked == true)
                    {
                        tmpITEM.sProductInfo = ImageFile_listView1.Items[i].SubItems[2].Text;
                        tmpITEM.sType = "IFL";
                        tmpITEM.sExtInfo = ImageFile_listView1.Items[i].SubItems[3].Text;
                        tmpITEM.sCaption = ImageFile_listView1.Items[i].SubItems[0].Text;
                        tmpITEM.sContents = " ";
                        tmpITEM.sExt = " ";
                        tmpITEM.sFullPath = " ";

                        rStruct[iArrayIndex++] = tmpITEM;
                    }
                }

                // Table rows get type "TBL".
                for (i = 0; i < Table_listView1.Items.Count; i++)
                {
                    if (Table_listView1.Items[i].Checked == true)
                    {
                        tmpITEM.sProductInfo = Table_listView1.Items[i].SubItems[2].Text;
                        tmpITEM.sType = "TBL";
                        tmpITEM.sExtInfo = Table_listView1.Items[i].SubItems[3].Text;
                        tmpITEM.sCaption = Table_listView1.Items[i].SubItems[0].Text;
                        tmpITEM.sContents = " ";
                        tmpITEM.sExt = " ";
                        tmpITEM.sFullPath = " ";

                        rStruct[iArrayIndex++] = tmpITEM;
                    }
                }

                // Chart rows get type "CHT" and fill the last slots of the array.
                for (i = 0; i < Chart_listView1.Items.Count; i++)
                {
                    if (Chart_listView1.Items[i].Checked == true)
                    {
                        tmpITEM.sProductInfo = Chart_listView1.Items[i].SubItems[2].Text;
                        tmpITEM.sType = "CHT";
                        tmpITEM.sExtInfo = Chart_listView1.Items[i].SubItems[3].Text;
                        tmpITEM.sCaption = Chart_listView1.Items[i].SubItems[0].Text;
                        tmpITEM.sContents = " ";
                        tmpITEM.sExt = " ";
                        tmpITEM.sFullPath = " ";

                        rStruct[iArrayIndex++] = tmpITEM;
                    }
                }

                return rStruct;
            }
        }

        /// <summary>
        /// Keeps rows tagged "DISABLE" unchecked: whenever such a row's check state changes, it is
        /// set back to false.
        /// </summary>
        private void Image_listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.Item.Index];

            if (lItem.Tag == "DISABLE")
            {
                lItem.Checked = false;
                // Equal start and end indexes repaint just this row, and false forces an immediate
                // repaint rather than only invalidating it.
                Image_listView1.RedrawItems(e.Item.Index, e.Item.Index, false);
            }
        }

        /// <summary>
        /// Same "DISABLE" rule for the table list.
        /// </summary>
        private void Table_listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.Item.Index];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Checked = false;
                Table_listView1.RedrawItems(e.Item.Index, e.Item.Index, false);
            }
        }

        /// <summary>
        /// Same "DISABLE" rule for the chart list.
        /// </summary>
        private void Chart_listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.Item.Index];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Checked = false;
                Chart_listView1.RedrawItems(e.Item.Index, e.Item.Index, false);
            }
        }

        /// <summary>
        /// Same "DISABLE" rule for the text list.
        /// </summary>
        private void Text_listView_ItemCheck(object sender, ItemCheckedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.Item.Index];

            if (lItem.Tag == "DISABLE")
            {
                lItem.Checked = false;
                Text_listView1.RedrawItems(e.Item.Index, e.Item.Index, false);
            }
        }

        /// <summary>
        /// Same "DISABLE" rule for the image file list.
        /// </summary>
        private void ImageFile_listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.Item.Index];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Checked = false;
                ImageFile_listView1.RedrawItems(e.Item.Index, e.Item.Index, false);
            }
        }
        

        /// <summary>
        /// Drops the highlight from rows tagged "DISABLE", so with MultiSelect off such a row
        /// cannot stay selected.
        /// </summary>
        private void Image_listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.ItemIndex];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Selected = false;
                Image_listView1.RedrawItems(e.ItemIndex, e.ItemIndex, false);
            }
        }

        /// <summary>
        /// Same selection rule for the table list.
        /// </summary>
        private void Table_listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.ItemIndex];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Selected = false;
                Table_listView1.RedrawItems(e.ItemIndex, e.ItemIndex, false);
            }
        }

        /// <summary>
        /// Same selection rule for the chart list.
        /// </summary>
        private void Chart_listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.ItemIndex];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Selected = false;
                Chart_listView1.RedrawItems(e.ItemIndex, e.ItemIndex, false);
            }
        }

        /// <summary>
        /// Same selection rule for the text list.
        /// </summary>
        private void Text_listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.ItemIndex];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Selected = false;
                Text_listView1.RedrawItems(e.ItemIndex, e.ItemIndex, false);
            }
        }

        /// <summary>
        /// Same selection rule for the image file list.
        /// </summary>
        private void ImageFile_listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView lView = (ListView)sender;
            ListViewItem lItem = lView.Items[e.ItemIndex];
            if (lItem.Tag == "DISABLE")
            {
                lItem.Selected = false;
                ImageFile_listView1.RedrawItems(e.ItemIndex, e.ItemIndex, false);
            }
        }

        /// <summary>
        /// Sets every select-all caption and tab title from TC._K keys. Both constructors call it,
        /// and it must follow InitializeComponent because it writes to controls that
        /// InitializeComponent creates.
        /// </summary>
        private void TranslateResourceName()
        {
            TextItem_checkBox1.Text = TC._K("SELECT_UNSELECT_ALL");
            ChartItem_checkBox1.Text = TC._K("SELECT_UNSELECT_ALL");
            TableItem_checkBox1.Text = TC._K("SELECT_UNSELECT_ALL");
            ImageItem_checkBox1.Text = TC._K("SELECT_UNSELECT_ALL");
            checkBox1.Text = TC._K("SELECT_UNSELECT_ALL");
            checkBox2.Text = TC._K("SELECT_UNSELECT_ALL");
            checkBox3.Text = TC._K("SELECT_UNSELECT_ALL");
            checkBox4.Text = TC._K("SELECT_UNSELECT_ALL");
            ImageFileItem_checkBox1.Text = TC._K("SELECT_UNSELECT_ALL");
            tabPage2.Text = TC._K("IMAGES");
            tabPage3.Text = TC._K("TABLES");
            tabPage4.Text = TC._K("CHARTS");
            tabPage1.Text = TC._K("TEXTS");
            tabPage10.Text = TC._K("IMAGE_FILES");
        }
    }
}
