/*
 * Reads formatting settings from bracketed tags in a setup string, such as [DRG_TXT_PROPERTY
 * FAMILY=Arial SIZE=10]...[/DRG_TXT_PROPERTY], into GEN_SETUP records for body text, image
 * captions, table captions, table header, table cells and footer. The string constructor calls
 * Property_Parse once per tag kind in a set order; each call builds a record with defaults, fills
 * it from the KEY=value pairs of every complete block of that kind, and stores it in the matching
 * field. APPLYALL= and STYLE= instead update the apply-all flag and table style directly, from
 * whichever block holds them. The read-only properties expose the results.
 */
using System;

namespace BelveTo
{
    class SetupParse
    {
        /// <summary>
        /// True unless an APPLYALL= value other than TRUE is parsed.
        /// </summary>
        private bool bSetupApplyAll = true;
        private WordControl.GEN_SETUP txtFont;
        private WordControl.GEN_SETUP imgCapFont;
        private WordControl.GEN_SETUP tblCapFont;
        /// <summary>
        /// Table style number taken from STYLE=.
        /// </summary>
        private int iTblStyle = 0;
        private WordControl.GEN_SETUP tblHeaderFont;
        private WordControl.GEN_SETUP tblCellFont;
        private WordControl.GEN_SETUP footerFont;

        /// <summary>
        /// Parses nothing; every field keeps its initializer or default.
        /// </summary>
        public SetupParse()
        {

        }
        /// <summary>
        /// Call order matters for the shared flags: the APPLY pass sets bSetupApplyAll to true
        /// first, so an APPLYALL= in any block read afterwards overrides it.
        /// </summary>
        public SetupParse(string sXmlContents)
        {
            bSetupApplyAll = true;
            iTblStyle = 0;
            txtFont = new WordControl.GEN_SETUP();
            imgCapFont = new WordControl.GEN_SETUP();
            tblCapFont = new WordControl.GEN_SETUP();
            tblHeaderFont = new WordControl.GEN_SETUP();
            tblCellFont = new WordControl.GEN_SETUP();
            footerFont = new WordControl.GEN_SETUP();

            Property_Parse(ref sXmlContents, "APPLY");
            Property_Parse(ref sXmlContents, "TXT");
            Property_Parse(ref sXmlContents, "IMGCAP");
            // The TBLSTYLE pass resets iTblStyle to 0, so a STYLE= in a block parsed later
            // (TBLCAP, TBLHEAD, TBLCELL, FOOTER) decides the final value.
            Property_Parse(ref sXmlContents, "TBLSTYLE");
            Property_Parse(ref sXmlContents, "TBLCAP");
            Property_Parse(ref sXmlContents, "TBLHEAD");
            Property_Parse(ref sXmlContents, "TBLCELL");
            Property_Parse(ref sXmlContents, "FOOTER");
        }

        public void SetupApplyAll_Parse(ref string sXmlContents)
        {
            bSetupApplyAll = true;
        }

        private void Property_Parse(ref string sXmlContents, string kindTag)
        {
            string schStart = string.Empty; // 검색대상 시작토큰문자열
            string schEnd = string.Empty;   // 검색대상 종료토큰문자열
            // Defaults stored when no block of this kind exists: -1 for iColor and iShapeColor
            // means unset, and bRepeat starts true.
            WordControl.GEN_SETUP _setupData = new WordControl.GEN_SETUP();

            _setupData.sFontName = string.Empty;
            _setupData.iSize = 0;
            _setupData.bBold = false;
            _setupData.bItalic = false;
            _setupData.iUnderline = 0;
            _setupData.iColor = -1;
            _setupData.sAlign = string.Empty;
            _setupData.sPos = string.Empty;
            _setupData.iShapeColor = -1;
            _setupData.bRepeat = true;

            switch (kindTag.ToUpper())
            {
                case "APPLY":
                    // Start markers omit the closing bracket so the attribute list follows them
                    // within the same split piece.
                    schStart = "[DRG_SETUP";
                    schEnd = "[/DRG_SETUP]";
                    bSetupApplyAll = true;
                    break;
                case "TXT":
                    schStart = "[DRG_TXT_PROPERTY";
                    schEnd = "[/DRG_TXT_PROPERTY]";
                    break;
                case "IMGCAP":
                    schStart = "[DRG_IMGCAP_PROPERTY";
                    schEnd = "[/DRG_IMGCAP_PROPERTY]";
                    break;
                case "TBLSTYLE":
                    schStart = "[DRG_TBLSTYLE_PROPERTY";
                    schEnd = "[/DRG_TBLSTYLE_PROPERTY]";
                    iTblStyle = 0;
                    break;
                case "TBLCAP":
                    schStart = "[DRG_TBLCAP_PROPERTY";
                    schEnd = "[/DRG_TBLCAP_PROPERTY]";
                    break;
                case "TBLHEAD":
                    schStart = "[DRG_TBLHEAD_PROPERTY";
                    schEnd = "[/DRG_TBLHEAD_PROPERTY]";
                    break;
                case "TBLCELL":
                    schStart = "[DRG_TBLCELL_PROPERTY";
                    schEnd = "[/DRG_TBLCELL_PROPERTY]";
                    break;
                case "FOOTER":
                    schStart = "[DRG_FOOTER_PROPERTY";
                    schEnd = "[/DRG_FOOTER_PROPERTY]";
                    break;
            }

            string[] strAttrStart = { schStart };
            // Splitting on the start marker yields one piece per block; a piece is used only if it
            // also contains the end marker, so an unclosed block is ignored.
            string[] targetPropData = sXmlContents.Split(strAttrStart, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var eachData in targetPropData)
            {
                string[] sep;
                if (eachData.Contains(schEnd))           // 속성 선언이 종료된 경우에만 속성 파싱
                {
                    string[] strAttrEnd = { schEnd };
                    // Text before the end marker is split on ']' and its first part is the
                    // attribute list. Example: " FAMILY=Times*New*Roman
                    // SIZE=10]body[/DRG_TXT_PROPERTY]" gives the list " FAMILY=Times*New*Roman
                    // SIZE=10" and the tokens FAMILY=Times*New*Roman and SIZE=10.
                    string[] stpData = eachData.Split(strAttrEnd, System.StringSplitOptions.RemoveEmptyEntries);
                    sep = new string[] { "]" };
                    string[] attrData = stpData[0].Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                    if (attrData.Length == 0)
                        continue;

                    sep = new string[] { " " };
                    // Tokens are separated by spaces, so no value can contain a space.
                    string[] attrToken = attrData[0].Split(sep, System.StringSplitOptions.RemoveEmptyEntries);

                    // 검색문자열이 있는지 판단 후 파싱
                    if (attrData[0].ToUpper().Contains("APPLYALL="))
                    {
                        // Each key is looked up in every token, so when it appears more than once,
                        // or again in a later block of the same kind, the last occurrence wins;
                        // matching is case-insensitive and values are uppercased.
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("APPLYALL="))
                                bSetupApplyAll = (attrToken[i].ToUpper().Substring("APPLYALL=".Length).Equals("TRUE")) ? true : false;
                    }
                    if (attrData[0].ToUpper().Contains("STYLE="))
                    {
                        // Int32.Parse throws FormatException on a non-numeric value, and the
                        // exception leaves the constructor; SIZE, UNDERLINE, COLOR and SHAPE are
                        // parsed the same way.
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("STYLE="))
                                iTblStyle = Int32.Parse(attrToken[i].ToUpper().Substring("STYLE=".Length));
                    }

                    if (attrData[0].ToUpper().Contains("FAMILY="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                        {
                            if (attrToken[i].ToUpper().Contains("FAMILY="))
                            {
                                // Font names come out uppercased, with '*' turned into the space
                                // the token split cannot carry: Times*New*Roman becomes TIMES NEW
                                // ROMAN.
                                _setupData.sFontName = attrToken[i].ToUpper().Substring("FAMILY=".Length);
                                _setupData.sFontName = _setupData.sFontName.Replace("*", " ");
                            }
                        }
                    }
                    if (attrData[0].ToUpper().Contains("SIZE="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("SIZE="))
                                _setupData.iSize = Int32.Parse(attrToken[i].ToUpper().Substring("SIZE=".Length));
                    }
                    if (attrData[0].ToUpper().Contains("BOLD="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("BOLD="))
                                _setupData.bBold = (attrToken[i].ToUpper().Substring("BOLD=".Length).Equals("TRUE")) ? true : false;
                    }
                    if (attrData[0].ToUpper().Contains("ITALIC="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("ITALIC="))
                                _setupData.bItalic = (attrToken[i].ToUpper().Substring("ITALIC=".Length).Equals("TRUE")) ? true : false;
                    }
                    if (attrData[0].ToUpper().Contains("UNDERLINE="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("UNDERLINE="))
                                _setupData.iUnderline = Int32.Parse(attrToken[i].ToUpper().Substring("UNDERLINE=".Length));
                    }
                    if (attrData[0].ToUpper().Contains("COLOR="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("COLOR="))
                                _setupData.iColor = Int32.Parse(attrToken[i].ToUpper().Substring("COLOR=".Length));
                    }
                    if (attrData[0].ToUpper().Contains("ALIGN="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("ALIGN="))
                                _setupData.sAlign = attrToken[i].ToUpper().Substring("ALIGN=".Length);
                    }
                    if (attrData[0].ToUpper().Contains("POS="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("POS="))
                                _setupData.sPos = attrToken[i].ToUpper().Substring("POS=".Length);
                    }
                    if (attrData[0].ToUpper().Contains("SHAPE="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("SHAPE="))
                                _setupData.iShapeColor = Int32.Parse(attrToken[i].ToUpper().Substring("SHAPE=".Length));
                    }
                    if (attrData[0].ToUpper().Contains("REPEAT="))
                    {
                        for (int i = 0; i < attrToken.Length; i++)
                            if (attrToken[i].ToUpper().Contains("REPEAT="))
                                _setupData.bRepeat = (attrToken[i].ToUpper().Substring("REPEAT=".Length).Equals("TRUE")) ? true : false;
                    }
                }
            }

            // Only the font kinds are stored; the record built for APPLY or TBLSTYLE is discarded,
            // so from those blocks only APPLYALL= and STYLE= take effect.
            switch (kindTag.ToUpper())
            {
                case "TXT":
                    txtFont = _setupData;
                    break;
                case "IMGCAP":
                    imgCapFont = _setupData;
                    break;
                case "TBLCAP":
                    tblCapFont = _setupData;
                    break;
                case "TBLHEAD":
                    tblHeaderFont = _setupData;
                    break;
                case "TBLCELL":
                    tblCellFont = _setupData;
                    break;
                case "FOOTER":
                    footerFont = _setupData;
                    break;
            }
        }

        /// <summary>
        /// These return what the parsing constructor left; after the parameterless constructor they
        /// return the field defaults.
        /// </summary>
        public bool setupApplyAll
        {
            get { return bSetupApplyAll; }
        }
        public int tableStyle
        {
            get { return iTblStyle; }
        }
        public WordControl.GEN_SETUP txtProperty
        {
            get { return txtFont; }
        }
        public WordControl.GEN_SETUP imgCapProperty
        {
            get { return imgCapFont; }
        }
        public WordControl.GEN_SETUP tblCapProperty
        {
            get { return tblCapFont; }
        }
        public WordControl.GEN_SETUP tblHeaderProperty
        {
            get { return tblHeaderFont; }
        }
        public WordControl.GEN_SETUP tblCellProperty
        {
            get { return tblCellFont; }
        }
        public WordControl.GEN_SETUP footerProperty
        {
            get { return footerFont; }
        }
    }
}
