/*
 * Loads localized UI strings from compiled resource files in the Resources folder under the
 * application's startup directory, chosen by a culture code, and hands them out through the static
 * _K lookup. The INSTANCE getter builds the single TC on first use: it picks the file from
 * WordControl.mCulture, records the language, opens the neutral-culture resource set and copies
 * its string entries into _strTable. ChangeLanguage later replaces the manager and set in place.
 * _K falls back to the key itself whenever a lookup gives nothing, and Validate turns literal
 * backslash-n pairs into real line breaks.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;


namespace BelveTo
{
    public class TC
    {
		private ResourceManager _resManager;
		private Hashtable _strTable;
		private Hashtable _strTableEn;
		private Hashtable _notExistEngTable;
		private Hashtable _notExistLocTable;

		// [TC MSG]
		public const string KR			= "KR";
		public const string JP			= "JP";
		public const string CH			= "CH";
		public const string US			= "US";
		public const string RUS			= "RUS";

		/// <summary>
		/// Base names for CreateFileBasedResourceManager, which looks for the matching .resources
		/// file in the Resources directory.
		/// </summary>
		public const string strKR_ResourceName  = "WordCtrl.kr";
		public const string strJP_ResourceName	= "WordCtrl.jp";
		public const string strCH_ResourceName	= "WordCtrl.ch";
		public const string strUS_ResourceName  = "WordCtrl.us";
		public const string strRUS_ResourceName	= "WordCtrl.rus";
		
		private CultureInfo _currentCultureInfo;
		private ResourceSet _currentResourceSet;
		
		/// <summary>
		/// Static and shared, set both on first construction and by every ChangeLanguage call.
		/// </summary>
		private static string _currentLanguage;
		public static string CurrentLanguage
		{
			get{
				return _currentLanguage;
			}
		}
		
		private static Font _font = new Font("맑은 고딕", 9);
		public static Font Font
		{
			get{
				return _font;
			}
		}


		private static TC _instance = null;


		private TC()
		{
		}

		public static TC INSTANCE
		{
			get
			{
				if ( _instance == null )
				{
					_instance = new TC();
					_instance._notExistEngTable = new Hashtable();
                    _instance._notExistLocTable = new Hashtable();

					DirectoryInfo d = new DirectoryInfo( Application.StartupPath );
					_instance._strTable = new Hashtable();
					_instance._strTableEn = new Hashtable();

					string resourceName = d.ToString() + "\\Resources\\";
					string v = WordControl.mCulture;

					// Any code other than KR, JP, CH and RUS, such as US or an unknown or null
					// value, falls to the US file.
					switch (v)
					{
						case KR:
                            _instance._resManager = ResourceManager.CreateFileBasedResourceManager(strKR_ResourceName,resourceName,null);
							break;
						case JP:
							_instance._resManager = ResourceManager.CreateFileBasedResourceManager(strJP_ResourceName,resourceName,null);
							break;
						case CH:
							_instance._resManager = ResourceManager.CreateFileBasedResourceManager(strCH_ResourceName,resourceName,null);
							break;
						case RUS:
                            _instance._resManager = ResourceManager.CreateFileBasedResourceManager(strRUS_ResourceName, resourceName, null);
							break;
						default:
							_instance._resManager = ResourceManager.CreateFileBasedResourceManager(strUS_ResourceName,resourceName,null);
							break;
					}
					// Stores v as given even when it fell to the default, so CurrentLanguage can
					// hold a code that has no file of its own.
					_currentLanguage = v;

					// The empty culture name is the invariant culture, so the neutral resources in
					// the chosen file are read; tryParents is false, so no fallback chain is
					// walked.
					_instance._currentCultureInfo = new CultureInfo("");
					_instance._currentResourceSet = _instance._resManager.GetResourceSet(_instance._currentCultureInfo, true, false);

					IDictionaryEnumerator id = _instance._currentResourceSet.GetEnumerator();
					id.Reset();
					while (id.MoveNext())
					{
						// Only string values are copied; images or other resource types are
						// skipped.
						if (id.Value.GetType() == typeof(System.String))
						{
							_instance._strTable.Add(id.Key,id.Value);
						}
					}
				}

				return _instance;
			}
		}


		public void ChangeLanguage(string culture)
		{
			DirectoryInfo d = new DirectoryInfo( Application.StartupPath );

			string resourceName = d.ToString() + "\\Resources\\";

			_currentLanguage = culture;
			if (_resManager != null)
				_resManager.ReleaseAllResources();

                switch (culture)
                {
                    case KR:
                        _resManager = ResourceManager.CreateFileBasedResourceManager(strKR_ResourceName, resourceName, null);
                        break;
                    case JP:
                        _resManager = ResourceManager.CreateFileBasedResourceManager(strJP_ResourceName, resourceName, null);
                        break;
                    case CH:
                        _resManager = ResourceManager.CreateFileBasedResourceManager(strCH_ResourceName, resourceName, null);
                        break;
                    case RUS:
                        _resManager = ResourceManager.CreateFileBasedResourceManager(strRUS_ResourceName, resourceName, null);
                        break;
                    default:
                        _resManager = ResourceManager.CreateFileBasedResourceManager(strUS_ResourceName, resourceName, null);
                        break;
                }

				// Reads _instance._currentCultureInfo, so INSTANCE must already have run.
				// _strTable is not rebuilt here and keeps the startup language's strings.
				_currentResourceSet = _resManager.GetResourceSet(_instance._currentCultureInfo, true, false);
		}



		/// <summary>
		/// Example: for a key absent from the set, GetString gives null, Validate passes null
		/// through, and "Save" comes back as "Save". Any exception during lookup also returns the
		/// key.
		/// </summary>
		public static string _K(string key)
		{
			string strVal = string.Empty;

			try{

				strVal = Validate( INSTANCE._currentResourceSet.GetString(key) );

                if (strVal == null)
                {
                    strVal = key;
                }
			}
			catch
			{
                strVal = key;
			}

			return strVal;
		}


		public void Close()
		{
		}

		public static string Validate(string strVal)
		{
			// Null is passed through unchanged so _K can tell a missing key from an empty string.
			if ( strVal == null)
			{
				return null;
			}
			//ResourceManager에서 가지고 온 문자열에 "\n"을 넣으면
			//컴파일 시 \가 \\로 변경하여 \n이 문자열로 만들어 진다
			//이런 방식으로 \n을 써서 Enter를 표현하려면 별도로 처리해주어야 한다
			return strVal.Replace("\\n", "\n");

		}


		/// <summary>
		/// This overload always throws.
		/// </summary>
		public static string _K()
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
