// Stand-in for Windows' running-object table (ole32.dll): the table that Word enters its open
// documents in, its enumerator, and a file moniker that names a document by its full name.
// The table and the enumerator extend ComObject (ComObject.il), so that for Mono they are COM
// objects that Marshal.ReleaseComObject accepts, while a call through their interfaces runs the
// managed methods below. libole32.so (ole32.c) hands the table out and makes their native objects.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace BelveToStubs
{
	public class RunningObjectTable : ComObject, IRunningObjectTable
	{
		[DllImport("ole32.dll")]
		internal static extern IntPtr StubNewObject();

		[DllImport("ole32.dll")]
		private static extern void StubRegisterTable(IntPtr rot);

		// Mono makes the native object of each new instance with this callback.
		static RunningObjectTable() { ExtensibleClassFactory.RegisterObjectCreationCallback(delegate { return StubNewObject(); }); }

		// Mono maps the table's native pointer back to it only while the table lives.
		private static RunningObjectTable table;
		private Dictionary<int, KeyValuePair<IMoniker, object>> entries = new Dictionary<int, KeyValuePair<IMoniker, object>>();
		private int lastEntry;

		public static RunningObjectTable Table
		{
			get
			{
				if (table == null)
				{
					table = new RunningObjectTable();
					StubRegisterTable(Marshal.GetIUnknownForObject(table));
				}
				return table;
			}
		}

		/// <summary>
		/// grfFlags is ignored here, while Windows honours its keep-alive flag when it enters an
		/// object in the table.
		/// </summary>
		public int Register(int grfFlags, object punkObject, IMoniker pmkObjectName)
		{
			entries[++lastEntry] = new KeyValuePair<IMoniker, object>(pmkObjectName, punkObject);
			return lastEntry;
		}

		public void Revoke(int dwRegister) { entries.Remove(dwRegister); }

		public void EnumRunning(out IEnumMoniker ppenumMoniker)
		{
			List<IMoniker> monikers = new List<IMoniker>();
			foreach (KeyValuePair<IMoniker, object> e in entries.Values) monikers.Add(e.Key);
			ppenumMoniker = new MonikerEnumerator(monikers);
		}

		/// <summary>
		/// Monikers match here only by reference, and a miss returns 1, while Windows compares
		/// monikers by value and answers a miss with MK_E_UNAVAILABLE.
		/// </summary>
		public int GetObject(IMoniker pmkObjectName, out object ppunkObject)
		{
			ppunkObject = null;
			foreach (KeyValuePair<IMoniker, object> e in entries.Values)
				if (e.Key == pmkObjectName) ppunkObject = e.Value;
			return ppunkObject == null ? 1 : 0;
		}

		/// <summary>
		/// These three throw here; Windows implements all of them.
		/// </summary>
		public int IsRunning(IMoniker pmkObjectName) { throw new NotImplementedException(); }
		public void NoteChangeTime(int dwRegister, ref FILETIME pfiletime) { throw new NotImplementedException(); }
		public int GetTimeOfLastChange(IMoniker pmkObjectName, out FILETIME pfiletime) { throw new NotImplementedException(); }
	}

	public class MonikerEnumerator : ComObject, IEnumMoniker
	{
		static MonikerEnumerator() { ExtensibleClassFactory.RegisterObjectCreationCallback(delegate { return RunningObjectTable.StubNewObject(); }); }

		private List<IMoniker> monikers;
		private int next;

		public MonikerEnumerator(List<IMoniker> list) { monikers = list; }

		public void Reset() { next = 0; }

		public int Next(int celt, IMoniker[] rgelt, IntPtr pceltFetched)
		{
			int fetched = 0;
			while (fetched < celt && next < monikers.Count) rgelt[fetched++] = monikers[next++];
			if (pceltFetched != IntPtr.Zero) Marshal.WriteInt32(pceltFetched, fetched);
			return fetched == celt ? 0 : 1;
		}

		public int Skip(int celt) { throw new NotImplementedException(); }
		public void Clone(out IEnumMoniker ppenum) { throw new NotImplementedException(); }
	}

	public class FileMoniker : IMoniker
	{
		private string fullName;

		public FileMoniker(string name) { fullName = name; }

		public void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, out string ppszDisplayName) { ppszDisplayName = fullName; }

		/// <summary>
		/// Only the constructor and GetDisplayName work in this stub; every other member throws,
		/// while a Windows file moniker implements them.
		/// </summary>
		public void GetClassID(out Guid pClassID) { throw new NotImplementedException(); }
		public int IsDirty() { throw new NotImplementedException(); }
		public void Load(IStream pStm) { throw new NotImplementedException(); }
		public void Save(IStream pStm, bool fClearDirty) { throw new NotImplementedException(); }
		public void GetSizeMax(out long pcbSize) { throw new NotImplementedException(); }
		public void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult) { throw new NotImplementedException(); }
		public void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj) { throw new NotImplementedException(); }
		public void Reduce(IBindCtx pbc, int dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced) { throw new NotImplementedException(); }
		public void ComposeWith(IMoniker pmkRight, bool fOnlyIfNotGeneric, out IMoniker ppmkComposite) { throw new NotImplementedException(); }
		public void Enum(bool fForward, out IEnumMoniker ppenumMoniker) { throw new NotImplementedException(); }
		public int IsEqual(IMoniker pmkOtherMoniker) { throw new NotImplementedException(); }
		public void Hash(out int pdwHash) { throw new NotImplementedException(); }
		public int IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning) { throw new NotImplementedException(); }
		public void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, out FILETIME pFileTime) { throw new NotImplementedException(); }
		public void Inverse(out IMoniker ppmk) { throw new NotImplementedException(); }
		public void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix) { throw new NotImplementedException(); }
		public void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath) { throw new NotImplementedException(); }
		public void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, string pszDisplayName, out int pchEaten, out IMoniker ppmkOut) { throw new NotImplementedException(); }
		public int IsSystemMoniker(out int pdwMksys) { throw new NotImplementedException(); }
	}
}
