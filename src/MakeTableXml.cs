/*
 * Converts a table description XML file into a DRGTable XML document written to a temporary file.
 * The constructor streams the source once to read header and record dimensions and their merge
 * units, recording in HINFO and RINFO for each cell whether it anchors a merge (positive span),
 * lies inside one (-1) or stands alone (0). Src2Xml then builds the Header and Records elements,
 * each pass reopening the source and pulling Title or Data texts in document order, one per cell
 * not covered by a merge. Inline [DRG_CELL_PROPERTY] blocks in cell text become CSS style,
 * background colour and alignment, and may set the distribute-width flag that GetDistributeWidth
 * reports.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace BelveTo
{
    class MakeTableXml
    {
        /// <summary>
        /// Rebuilt by HeaderElementSet and RecordDataSet on each Src2Xml call, replacing whatever a
        /// previous call produced.
        /// </summary>
        private XElement HeaderElement;
        private XElement RecordsElement;

        /// <summary>
        /// Per-cell merge state: a positive value is the span of a merge anchored at this cell, -1
        /// marks a cell covered by another cell's merge, which therefore emits nothing, and 0 is an
        /// ordinary cell.
        /// </summary>
        private struct HeaderInfo
        {
            public long lMergeRowCount;
            public long lMergeColCount;
        }
        /// <summary>
        /// Same encoding as HeaderInfo, used for record cells.
        /// </summary>
        private struct RecordInfo
        {
            public long lMergeRowCount;
            public long lMergeColCount;
        }

        /// <summary>
        /// Jagged [row][column] arrays sized from HeaderRowCount/HeaderColCount and
        /// RecordRowCount/RecordColCount; they stay null when those count elements are absent from
        /// the source.
        /// </summary>
        private HeaderInfo[][] HINFO;
        private RecordInfo[][] RINFO;

        private string srcTableXmlPath;
        /// <summary>
        /// Table dimensions; all start at 1 in the constructor and are overwritten by the count
        /// elements read from the source.
        /// </summary>
        private long lHeaderTotRow, lHeaderTotCol, lRecordTotRow, lRecordTotCol;
        /// <summary>
        /// Height of the repeating record row group in repeat mode: the largest start row plus span
        /// among row merges, or start row plus one among column merges; column merges use it as
        /// their row stride.
        /// </summary>
        private long lRecordHeadRowMaxCnt;
        /// <summary>
        /// bHeaderFlag comes from HeaderRepeat and becomes the Header element's HeaderRepeat
        /// attribute; bRecMergeRepeat is true when the repeat option is blank or 1;
        /// bDistributeWidth is set by DISTWID in cell properties.
        /// </summary>
        private bool bHeaderFlag, bRecMergeRepeat, bDistributeWidth;

        public MakeTableXml()
        {
            bDistributeWidth = false;
        }

        /// <summary>
        /// Parses dimensions and merge units from filePath. strRecRepeatOpt chooses the record
        /// merge mode: blank or 1 repeats each record merge down the whole table, any other integer
        /// applies it once, and a non-numeric value makes Int32.Parse throw.
        /// </summary>
        public MakeTableXml(string filePath, string strRecRepeatOpt)
        {
            this.srcTableXmlPath = filePath;

            int iRecRepeat = 1;
            if (strRecRepeatOpt.Trim() == "")
                iRecRepeat = 1;
            else
                iRecRepeat = Int32.Parse(strRecRepeatOpt);

            bRecMergeRepeat = iRecRepeat == 1;

            bHeaderFlag = false;
            bool bIsError = false;

            long i = 0, j = 0, lStart = 0, lRowEndCount = 0, lColEndCount = 0;

            // Defaults used when a count element is missing from the source.
            lHeaderTotRow = lHeaderTotCol = lRecordTotRow = lRecordTotCol = 1;

            XmlTextReader textReader = null;
            try
            {
                textReader = new XmlTextReader(this.srcTableXmlPath);
                // With a null resolver the reader does not fetch external DTDs or entities.
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    if (textReader.IsStartElement())
                    {
                        if (!textReader.IsEmptyElement)
                        {
                            // HeaderRowCount must come before HeaderColCount: the row array is
                            // created here, and the column arrays are allocated for lHeaderTotRow
                            // rows when the column count is read.
                            if (textReader.Name.Equals("HeaderRowCount"))
                            {
                                lHeaderTotRow = long.Parse(textReader.ReadString());
                                HINFO = new HeaderInfo[lHeaderTotRow][];
                            }
                            if (textReader.Name.Equals("HeaderColCount"))
                            {
                                lHeaderTotCol = long.Parse(textReader.ReadString());
                                for (i = 0; i < lHeaderTotRow; i++)
                                {
                                    HINFO[i] = new HeaderInfo[lHeaderTotCol];
                                    for (j = 0; j < lHeaderTotCol; j++)
                                    {
                                        HINFO[i][j].lMergeRowCount = 0;
                                        HINFO[i][j].lMergeColCount = 0;
                                    }
                                }
                            }
                            if (textReader.Name.Equals("HeaderRepeat"))
                                bHeaderFlag = Boolean.Parse(textReader.ReadString());
                            // A merge unit is read child by child: StartColNumber and
                            // StartRowNumber are 1-based and converted to 0-based, and
                            // MergeRowCount must be the last child because it ends the scan; any
                            // other child element aborts the header pass and the record section is
                            // then skipped.
                            if (textReader.Name.Equals("MergeRowUnit"))
                            {
                                lStart = 0; i = lRowEndCount = 0;
                                while (textReader.Read())
                                {
                                    if (textReader.IsStartElement() && !textReader.IsEmptyElement)
                                    {
                                        if (textReader.Name.Equals("StartColNumber"))
                                            lStart = long.Parse(textReader.ReadString()) - 1;
                                        else if (textReader.Name.Equals("StartRowNumber"))
                                            i = long.Parse(textReader.ReadString()) - 1;
                                        else if (textReader.Name.Equals("MergeRowCount"))
                                        {
                                            lRowEndCount = long.Parse(textReader.ReadString());
                                            break;
                                        }
                                        else
                                        {
                                            bIsError = true;
                                            break;
                                        }
                                    }
                                }
                                if (bIsError)
                                    break;
                                // The anchor keeps the first value written, so neither an earlier
                                // span nor a -1 from another merge is replaced. Example:
                                // StartRowNumber 2, StartColNumber 3, MergeRowCount 3 gives
                                // HINFO[1][2] = 3 and marks HINFO[2][2] and HINFO[3][2] as -1.
                                if (HINFO[i][lStart].lMergeRowCount == 0)
                                    HINFO[i][lStart].lMergeRowCount = lRowEndCount;
                                for (j = i + 1; j < (lRowEndCount + i); j++)
                                    HINFO[j][lStart].lMergeRowCount = -1;
                            }
                            // Same scan for a horizontal merge, where MergeColCount ends the unit.
                            if (textReader.Name.Equals("MergeColUnit"))
                            {
                                lStart = 0; i = lRowEndCount = 0;
                                while (textReader.Read())
                                {
                                    if (textReader.IsStartElement() && !textReader.IsEmptyElement)
                                    {
                                        if (textReader.Name.Equals("StartColNumber"))
                                            lStart = long.Parse(textReader.ReadString()) - 1;
                                        else if (textReader.Name.Equals("StartRowNumber"))
                                            i = long.Parse(textReader.ReadString()) - 1;
                                        else if (textReader.Name.Equals("MergeColCount"))
                                        {
                                            lColEndCount = long.Parse(textReader.ReadString());
                                            break;
                                        }
                                        else
                                        {
                                            bIsError = true;
                                            break;
                                        }
                                    }
                                }
                                if (bIsError)
                                    break;
                                // Marks the cells to the right as covered: StartRowNumber 1,
                                // StartColNumber 2, MergeColCount 3 sets HINFO[0][1] = 3 and
                                // HINFO[0][2], HINFO[0][3] to -1.
                                if (HINFO[i][lStart].lMergeColCount == 0)
                                    HINFO[i][lStart].lMergeColCount = lColEndCount;
                                for (j = lStart + 1; j < (lColEndCount + lStart); j++)
                                    HINFO[i][j].lMergeColCount = -1;
                            }
                        }
                    }
                    else
                    {
                        // The closing Header tag ends the header pass; the same reader then
                        // continues into the record section.
                        if (textReader.Name.Equals("Header"))
                            break;
                    }
                    if (bIsError)
                        break;
                }

                // Stays 0 when the header pass failed, because the record section is then not
                // read.
                lRecordHeadRowMaxCnt = 0;
                if (!bIsError)
                {
                    while (textReader.Read())
                    {
                        if (textReader.IsStartElement())
                        {
                            if (!textReader.IsEmptyElement)
                            {
                                // As in the header, RecordRowCount must precede RecordColCount,
                                // since the column arrays are allocated per existing row.
                                if (textReader.Name.Equals("RecordRowCount"))
                                {
                                    lRecordTotRow = long.Parse(textReader.ReadString());
                                    RINFO = new RecordInfo[lRecordTotRow][];
                                }
                                if (textReader.Name.Equals("RecordColCount"))
                                {
                                    lRecordTotCol = long.Parse(textReader.ReadString());
                                    for (i = 0; i < lRecordTotRow; i++)
                                    {
                                        RINFO[i] = new RecordInfo[lRecordTotCol];
                                        for (j = 0; j < lRecordTotCol; j++)
                                        {
                                            RINFO[i][j].lMergeRowCount = 0;
                                            RINFO[i][j].lMergeColCount = 0;
                                        }
                                    }
                                }
                                if (textReader.Name.Equals("MergeRowUnit"))
                                {
                                    lStart = 0; i = lRowEndCount = 0;
                                    while (textReader.Read())
                                    {
                                        if (textReader.IsStartElement() && !textReader.IsEmptyElement)
                                        {
                                            if (textReader.Name.Equals("StartColNumber"))
                                                lStart = long.Parse(textReader.ReadString()) - 1;
                                            else if (textReader.Name.Equals("StartRowNumber"))
                                                i = long.Parse(textReader.ReadString()) - 1;
                                            else if (textReader.Name.Equals("MergeRowCount"))
                                            {
                                                lRowEndCount = long.Parse(textReader.ReadString());
                                                break;
                                            }
                                            else
                                            {
                                                bIsError = true;
                                                break;
                                            }
                                        }
                                    }
                                    // A malformed record merge unit ends the constructor; cells
                                    // already marked keep their values and the finally block still
                                    // closes the reader.
                                    if (bIsError)
                                        return;

                                    // Repeat mode stamps the merge every lRowEndCount rows from
                                    // the start row to the end of the table, overwriting anchors
                                    // and clipping the last block. Example: 5 record rows,
                                    // StartRowNumber 1, MergeRowCount 2: rows 0 and 2 get 2, rows
                                    // 1 and 3 get -1, row 4 gets Math.Min(2, 1) = 1.
                                    if (bRecMergeRepeat)
                                    {
                                        // Records the group height that column merges later use as
                                        // their stride.
                                        if (i + lRowEndCount > lRecordHeadRowMaxCnt)
                                            lRecordHeadRowMaxCnt = i + lRowEndCount;
                                        for (j = i; j < lRecordTotRow; j += lRowEndCount)
                                        {
                                            RINFO[j][lStart].lMergeRowCount = Math.Min(lRowEndCount, lRecordTotRow - j);
                                            for (long k = j + 1; k < (lRowEndCount + j) && k < lRecordTotRow; k++)
                                                RINFO[k][lStart].lMergeRowCount = -1;
                                        }
                                    }
                                    else
                                    {
                                        // Single mode follows the header logic: the anchor is set
                                        // only while still 0 and the rows below are marked -1.
                                        if (RINFO[i][lStart].lMergeRowCount == 0)
                                            RINFO[i][lStart].lMergeRowCount = lRowEndCount;
                                        for (j = i + 1; j < (lRowEndCount + i); j++)
                                            RINFO[j][lStart].lMergeRowCount = -1;
                                    }
                                }
                                if (textReader.Name.Equals("MergeColUnit"))
                                {
                                    lStart = 0; i = lRowEndCount = 0;
                                    while (textReader.Read())
                                    {
                                        if (textReader.IsStartElement() && !textReader.IsEmptyElement)
                                        {
                                            if (textReader.Name.Equals("StartColNumber"))
                                                lStart = long.Parse(textReader.ReadString()) - 1;
                                            else if (textReader.Name.Equals("StartRowNumber"))
                                                i = long.Parse(textReader.ReadString()) - 1;
                                            else if (textReader.Name.Equals("MergeColCount"))
                                            {
                                                lColEndCount = long.Parse(textReader.ReadString());
                                                break;
                                            }
                                            else
                                            {
                                                bIsError = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (bIsError)
                                        return;

                                    // Column merges in repeat mode step by lRecordHeadRowMaxCnt,
                                    // so only row merges read earlier in the file affect the
                                    // stride. Example: after a row merge from StartRowNumber 1
                                    // spanning 2 (max 2), a column merge at StartRowNumber 1 is
                                    // applied to rows 0, 2, 4 and so on.
                                    if (bRecMergeRepeat)
                                    {
                                        if (i + 1 > lRecordHeadRowMaxCnt)
                                            lRecordHeadRowMaxCnt = i + 1;
                                        // The conditional keeps the stride at least 1, so a
                                        // non-positive group height cannot stall the loop.
                                        for (j = i; j < lRecordTotRow; j += (lRecordHeadRowMaxCnt > 0) ? lRecordHeadRowMaxCnt : 1)
                                        {
                                            RINFO[j][lStart].lMergeColCount = lColEndCount;
                                            for (long k = lStart + 1; k < (lColEndCount + lStart); k++)
                                                RINFO[j][k].lMergeColCount = -1;
                                        }
                                    }
                                    else
                                    {
                                        if (RINFO[i][lStart].lMergeColCount == 0)
                                            RINFO[i][lStart].lMergeColCount = lColEndCount;
                                        for (j = lStart + 1; j < (lColEndCount + lStart); j++)
                                            RINFO[i][j].lMergeColCount = -1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The closing MergeRecord tag ends parsing.
                            if (textReader.Name.Equals("MergeRecord"))
                                return;
                        }
                        if (bIsError)
                            return;
                    }
                }
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
        }

        /// <summary>
        /// Builds both sections from the given header and cell font settings, wraps them in a
        /// DRGTable root and saves it to a new temporary file whose path is returned; the caller
        /// owns that file. It needs an instance made by the parsing constructor, since it rereads
        /// srcTableXmlPath.
        /// </summary>
        public string Src2Xml(WordControl.GEN_SETUP tblHeaderFont, WordControl.GEN_SETUP tblCellFont)
        {
            string strPath = "";

            HeaderElementSet(tblHeaderFont);
            RecordDataSet(tblCellFont);

            // A section with no child elements is left out because XElement skips null content;
            // for example HeaderRowCount 0 produces no Header element at all.
            XElement mainELMT = new XElement("DRGTable",
                                             (HeaderElement.HasElements) ? new XElement(HeaderElement) : null,
                                             (RecordsElement.HasElements) ? new XElement(RecordsElement) : null);

            // GetTempFileName creates an empty file under a unique name, and Save then writes over
            // it.
            strPath = Path.GetTempFileName();
            mainELMT.Save(strPath);

            return strPath;
        }
        /// <summary>
        /// Creates one HeaderRow per header row with a CSS style and bgcolor taken from
        /// tblHeaderFont, then fills the rows with HeaderCol elements built from the source's Title
        /// texts.
        /// </summary>
        private void HeaderElementSet(WordControl.GEN_SETUP tblHeaderFont)
        {
            HeaderElement = new XElement("Header",
                                         new XAttribute("HeaderRepeat", (bHeaderFlag) ? "1" : "0"));
            for (int i = 0; i < lHeaderTotRow; i++)
            {
                // 헤더행의 폰트특성을 설정한다(CSS 이용)
                string strStyle = string.Empty;
                // Each '*' in the font name is turned into a space, so Times*New*Roman becomes
                // Times New Roman.
                if (tblHeaderFont.sFontName != string.Empty)
                {
                    string strFont = tblHeaderFont.sFontName;
                    strFont = strFont.Replace("*", " ");
                    strStyle += "font-family:'" + strFont + "'; ";
                }
                if (tblHeaderFont.iSize > 0)
                {
                    strStyle += "font-size:" + tblHeaderFont.iSize.ToString() + "pt; ";
                }
                if (tblHeaderFont.bBold == true)
                {
                    strStyle += "font-weight:bold; ";
                }
                if (tblHeaderFont.bItalic == true)
                {
                    strStyle += "font-style:italic; ";
                }
                // -1 means no colour is set; X6 writes at least six hex digits, so 255 becomes
                // color:#0000FF.
                if (tblHeaderFont.iColor > -1)
                {
                    strStyle += "color:#" + string.Format("{0:X6}", tblHeaderFont.iColor) + "; ";
                }
                if (tblHeaderFont.iUnderline == 1)
                {
                    strStyle += "text-decoration:underline; ";
                }

                HeaderElement.Add(new XElement("HeaderRow",
                                                new XAttribute("style", strStyle),
                                                new XAttribute("bgcolor", "#" + string.Format("{0:X6}", tblHeaderFont.iShapeColor))));
            }

            // 헤더행의 속성과 함께 셀내의 데이터 불러오기
            XmlTextReader textReader = null;
            try
            {
                // A fresh reader starts at the top of the file, so Title elements are matched
                // purely in document order.
                textReader = new XmlTextReader(this.srcTableXmlPath);
                textReader.XmlResolver = null;
                long nCurrRow = 0;
                foreach (var rowELMT in HeaderElement.Elements("HeaderRow"))
                {
                    for (int j = 0; j < lHeaderTotCol; j++)
                    {
                        // Covered cells (-1) consume no Title and emit no HeaderCol, so Title
                        // elements fill the uncovered cells in row-major order; once Titles run
                        // out the reader stays at end of file and sData stays empty.
                        if (HINFO[nCurrRow][j].lMergeRowCount >= 0 && HINFO[nCurrRow][j].lMergeColCount >= 0)
                        {
                            string sData = "";
                            while (textReader.Read())          // 셀데이타 추출
                            {
                                if (textReader.IsStartElement() && !textReader.IsEmptyElement && textReader.Name.Equals("Title"))
                                {
                                    sData = textReader.ReadString();
                                    break;
                                }
                            }

                            string sNewData = "";
                            string sStyleStr = "", sBgcStr = "", sAlignStr = "";
                            // Inline cell properties add a per-cell style on top of the row style;
                            // the font setting's alignment is used only when the cell sets none.
                            SplitTableRecordDataAttr(sData, ref sNewData, ref sStyleStr, ref sBgcStr, ref sAlignStr);

                            if (sAlignStr == string.Empty)
                                sAlignStr = tblHeaderFont.sAlign;
                            // Span attributes are written only on anchor cells, where the count is
                            // positive.
                            rowELMT.Add(new XElement("HeaderCol",
                                                     (HINFO[nCurrRow][j].lMergeRowCount > 0) ? new XAttribute("MergeRow", (HINFO[nCurrRow][j].lMergeRowCount)) : null,
                                                     (HINFO[nCurrRow][j].lMergeColCount > 0) ? new XAttribute("MergeCol", (HINFO[nCurrRow][j].lMergeColCount)) : null,
                                                     (sAlignStr.Equals("")) ? null : new XAttribute("Align", sAlignStr),
                                                     (sStyleStr.Equals("")) ? null : new XAttribute("style", sStyleStr),
                                                     (sBgcStr.Equals("")) ? null : new XAttribute("bgcolor", sBgcStr),
                                                     sNewData)
                                       );
                        }
                    }
                    nCurrRow++;
                }
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
        }
        /// <summary>
        /// Same procedure as HeaderElementSet for the record rows, reading Data elements and naming
        /// the span attributes MergeRowCount and MergeColCount.
        /// </summary>
        private void RecordDataSet(WordControl.GEN_SETUP tblCellFont)
        {
            RecordsElement = new XElement("Records");
            for (int i = 0; i < lRecordTotRow; i++)
            {
                // 레코드행의 폰트특성을 설정한다(CSS 이용)
                string strStyle = string.Empty;
                if (tblCellFont.sFontName != string.Empty)
                {
                    string strFont = tblCellFont.sFontName;
                    strFont = strFont.Replace("*", " ");
                    strStyle += "font-family:'" + strFont + "'; ";
                }
                if (tblCellFont.iSize > 0)
                {
                    strStyle += "font-size:" + tblCellFont.iSize.ToString() + "pt; ";
                }
                if (tblCellFont.bBold == true)
                {
                    strStyle += "font-weight:bold; ";
                }
                if (tblCellFont.bItalic == true)
                {
                    strStyle += "font-style:italic; ";
                }
                if (tblCellFont.iColor > -1)
                {
                    strStyle += "color:#" + string.Format("{0:X6}", tblCellFont.iColor) + "; ";
                }
                if (tblCellFont.iUnderline == 1)
                {
                    strStyle += "text-decoration:underline; ";
                }

                RecordsElement.Add(new XElement("Record",
                                                new XAttribute("style", strStyle),
                                                new XAttribute("bgcolor", "#" + string.Format("{0:X6}", tblCellFont.iShapeColor))));
            }
            XmlTextReader textReader = null;
            try
            {
                textReader = new XmlTextReader(this.srcTableXmlPath);
                textReader.XmlResolver = null;
                long nCurrRow = 0;
                // Data elements are also counted from the start of the file, so every Data element
                // in the source, in order, fills the uncovered record cells row by row.
                foreach (var el in RecordsElement.Elements("Record"))
                {
                    for (int j = 0; j < lRecordTotCol; j++)
                    {
                        if (RINFO[nCurrRow][j].lMergeRowCount >= 0 && RINFO[nCurrRow][j].lMergeColCount >= 0)
                        {
                            string sData = "";
                            while (textReader.Read())          // 셀데이타 추출
                            {
                                if (textReader.IsStartElement() && !textReader.IsEmptyElement && textReader.Name.Equals("Data"))
                                {
                                    sData = textReader.ReadString();
                                    break;
                                }
                            }

                            string sNewData = "";
                            string sStyleStr = "", sBgcStr = "", sAlignStr = "";
                            SplitTableRecordDataAttr(sData, ref sNewData, ref sStyleStr, ref sBgcStr, ref sAlignStr);

                            if (sAlignStr == string.Empty)
                                sAlignStr = tblCellFont.sAlign;
                            el.Add(new XElement("Data",
                                                (RINFO[nCurrRow][j].lMergeRowCount > 0) ? new XAttribute("MergeRowCount", (RINFO[nCurrRow][j].lMergeRowCount)) : null,
                                                (RINFO[nCurrRow][j].lMergeColCount > 0) ? new XAttribute("MergeColCount", (RINFO[nCurrRow][j].lMergeColCount)) : null,
                                                (sAlignStr.Equals("")) ? null : new XAttribute("Align", sAlignStr),
                                                (sStyleStr.Equals("")) ? null : new XAttribute("style", sStyleStr),
                                                (sBgcStr.Equals("")) ? null : new XAttribute("bgcolor", sBgcStr),
                                                sNewData)
                                      );
                        }
                    }
                    nCurrRow++;
                }
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }
        }


        /// <summary>
        /// Separates a cell's text from inline property blocks, turning recognised KEY=value pairs
        /// into CSS style, a background colour and an alignment. Example:
        /// "[DRG_CELL_PROPERTY]SIZE=12 BOLD=TRUE[/DRG_CELL_PROPERTY]Hello" splits into "", "SIZE=12
        /// BOLD=TRUE" and "Hello", giving styleStr "font-size:12pt; font-weight:bold; " and newData
        /// "Hello".
        /// </summary>
        private void SplitTableRecordDataAttr(string srcData, ref string newData, ref string styleStr, ref string bgcStr, ref string alignStr)
        {
            styleStr = bgcStr = alignStr = string.Empty;
            string[] strAttrTags = { "[DRG_CELL_PROPERTY]", "[/DRG_CELL_PROPERTY]" };

            string[] parseToken = srcData.Split(strAttrTags, System.StringSplitOptions.None);
            // Fewer than three parts means there is no complete tag pair (no tag gives 1 part, a
            // lone tag gives 2), so the whole text is data and no attributes are read.
            if (parseToken.Length <= 2)
            {
                newData = srcData;
                return;
            }

            string strTarget = "", result = "";
            int nTryVal, nPos = 0;
            // nNullCnt stays -1 until a key is found in the current token; a token with no key
            // becomes the cell text, so with several such tokens the last one wins, and if every
            // token holds keys newData keeps the value passed in.
            int nNullCnt = -1;

            foreach (var token in parseToken)
            {
                // Keys are matched case-insensitively by uppercasing, so values come out
                // uppercased too, and a text token that merely contains a key such as SIZE= is
                // treated as attributes. Each value ends at the first space after its key.
                strTarget = token.ToUpper();
                if (strTarget == string.Empty)
                    continue;
                nNullCnt = -1;

                // 글꼴명 처리
                nPos = strTarget.IndexOf("FAMILY=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "FAMILY=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);
                    // A space cannot appear inside a value, so '*' is written in its place and
                    // turned back here.
                    result = result.Replace("*", " ");
                    styleStr += "font-family:'" + result + "'; ";
                }

                // 크기 처리
                nPos = strTarget.IndexOf("SIZE=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "SIZE=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);
                    // Only a positive integer size is emitted; anything else adds nothing.
                    if (Int32.TryParse(result, out nTryVal))
                    {
                        if (nTryVal > 0)
                            styleStr += "font-size:" + nTryVal.ToString() + "pt; ";
                    }
                }

                // 굵기 처리
                nPos = strTarget.IndexOf("BOLD=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "BOLD=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);

                    // Only the exact value TRUE turns bold on; italic below follows the same rule.
                    if (result.Equals("TRUE"))
                        styleStr += "font-weight:bold; ";
                }

                // 기울기 처리
                nPos = strTarget.IndexOf("ITALIC=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "ITALIC=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);

                    if (result.Equals("TRUE"))
                        styleStr += "font-style:italic; ";
                }

                // 밑줄 처리
                nPos = strTarget.IndexOf("UNDERLINE=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "UNDERLINE=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);

                    // Only the value 1 adds an underline.
                    if (Int32.TryParse(result, out nTryVal))
                    {
                        if (nTryVal == 1)
                            styleStr += "text-decoration:underline; ";
                    }
                }

                // 글꼴색상 처리
                nPos = strTarget.IndexOf("COLOR=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "COLOR=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);
                    if (Int32.TryParse(result, out nTryVal))
                    {
                        if (nTryVal >= 0)
                            styleStr += "color:#" + string.Format("{0:X6}", nTryVal) + "; ";
                    }
                }

                // 셀 가로 폭 처리
                nPos = strTarget.IndexOf("TBWIDTH=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "TBWIDTH=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);
                    // Width and height values are copied as written, uppercased, with no unit
                    // added.
                    styleStr += "width:" + result + ";";
                }

                // 셀 세로 폭 처리
                nPos = strTarget.IndexOf("TBHEIGHT=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "TBHEIGHT=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);
                    styleStr += "height:" + result + ";";
                }
                // 내부글자정렬 처리
                nPos = strTarget.IndexOf("ALIGN=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "ALIGN=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                    {
                        result = result.Substring(0, nPos);
                    }
                    // Alignment is lowercased for output and appended, so ALIGN keys in two
                    // separate property blocks of one cell are concatenated.
                    alignStr += result.ToLower();
                }

                // 셀 색상 처리
                nPos = strTarget.IndexOf("SHAPE=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "SHAPE=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);

                    if (Int32.TryParse(result, out nTryVal))
                    {
                        if (nTryVal >= 0)
                            bgcStr += "#" + string.Format("{0:X6}", nTryVal);
                    }
                }

                // 하단 표 가로넓이맞춤 사용 여부
                nPos = strTarget.IndexOf("DISTWID=");
                if (nPos >= 0)
                {
                    nNullCnt++;
                    result = strTarget.Substring(nPos + "DISTWID=".Length);
                    nPos = result.IndexOf(" ");
                    if (nPos >= 0)
                        result = result.Substring(0, nPos);

                    // Only "1" turns distribute-width on and any other value turns it off; because
                    // the flag belongs to the instance, the last cell carrying DISTWID decides
                    // what GetDistributeWidth returns.
                    if (result == "1")
                        bDistributeWidth = true;
                    else
                        bDistributeWidth = false;
                }

                if (nNullCnt < 0)
                    newData = token;
            }
        }
        /// <summary>
        /// Reflects only the cells processed so far, so it is false until Src2Xml has run.
        /// </summary>
        public bool GetDistributeWidth()
        {
            return bDistributeWidth;
        }
    }
}
