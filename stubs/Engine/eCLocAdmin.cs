// Stand-in for the engine's localisation admin (eCLocAdmin, the string table) and for the world's
// sector folders and sound samples, which are not rebuilt. The world file carries them after its
// entities: <StringTable Revision CurrentLanguage> with <Language Name> and <String ID> elements
// (one <Text Value> per language), <SectorFolder Name> and <SoundSample Path>. The table's rows are kept
// in the native arena through the string-table row helpers of Module1.GizmosAndContainers.cs, and sorted with the
// C runtime's qsort, which stands in here too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

/// <summary>
/// The string table: rows {data, count, capacity} of bCUnicodeString (the ID, then one text per
/// language), the language names, the current language and the revision.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
public unsafe struct eCLocAdmin
{
	[FieldOffset(0)] public int m_pEntries;
	[FieldOffset(4)] public int m_iEntryCount;
	[FieldOffset(12)] public int m_pLanguages;
	[FieldOffset(16)] public int m_iLanguageCount;
	[FieldOffset(24)] public int m_iCurrentLanguage;
	[FieldOffset(28)] public int m_iRevision;

	internal static eCLocAdmin* s_pCurrent;

	public static eCLocAdmin* GetInstance()
	{
		if (s_pCurrent == null)
			s_pCurrent = (eCLocAdmin*)bCMemoryAdmin.Alloc((uint)sizeof(eCLocAdmin));
		return s_pCurrent;
	}

	public static string GetLanguage(eCLocAdmin* a_pLocAdmin, int a_iLanguage)
	{
		return GetText((UnicodeStringArray*)&a_pLocAdmin->m_pLanguages, a_iLanguage);
	}

	public static UnicodeStringArray* GetEntry(eCLocAdmin* a_pLocAdmin, int a_iEntry)
	{
		return Module1.GetRowAt((StringTableRowList*)&a_pLocAdmin->m_pEntries, a_iEntry);
	}

	public static string GetText(UnicodeStringArray* a_pRow, int a_iIndex)
	{
		return new string(Module1.GetUnicodeText(Module1.GetUnicodeStringAt((UnicodeStringList*)a_pRow, a_iIndex)));
	}

	public static void SetText(UnicodeStringArray* a_pRow, int a_iIndex, string a_strText)
	{
		Module1.SetUnicodeText(Module1.GetUnicodeStringAt((UnicodeStringList*)a_pRow, a_iIndex), a_strText);
	}

	public static void AppendText(UnicodeStringArray* a_pRow, string a_strText)
	{
		bCUnicodeString strText = default;
		Module1.SetUnicodeText(&strText, a_strText);
		Module1.UnicodeStringArrayAppend(a_pRow, &strText);
		Module1.UnicodeStringDestruct(&strText);
	}

	/// <summary>
	/// Takes the string at a_iIndex out of the row; the ones after it move up.
	/// </summary>
	private static void RemoveText(UnicodeStringArray* a_pRow, int a_iIndex)
	{
		int iCount = *(int*)((byte*)a_pRow + 4);
		for (int i = a_iIndex; i < iCount - 1; i++)
			SetText(a_pRow, i, GetText(a_pRow, i + 1));
		Module1.UnicodeStringArraySetCount(a_pRow, iCount - 1, 0);
	}

	/// <summary>
	/// The first entry with this ID, or -1.
	/// </summary>
	public static int FindID(eCLocAdmin* a_pLocAdmin, string a_strID)
	{
		for (int i = 0; i < a_pLocAdmin->m_iEntryCount; i++)
			if (GetText(GetEntry(a_pLocAdmin, i), 0) == a_strID)
				return i;
		return -1;
	}

	/// <summary>
	/// Appends an entry: the ID and, for each language, the text of a_pSource (empty without one).
	/// </summary>
	public static void AddID(eCLocAdmin* a_pLocAdmin, string a_strID, UnicodeStringArray* a_pSource)
	{
		UnicodeStringArray row = default;
		AppendText(&row, a_strID);
		for (int i = 1; i <= a_pLocAdmin->m_iLanguageCount; i++)
			AppendText(&row, a_pSource != null ? GetText(a_pSource, i) : "");
		Module1.RowArrayAdd((StringTableRowArray*)&a_pLocAdmin->m_pEntries, &row);
		Module1.UnicodeStringArrayDestroy(&row);
	}

	public static void RemoveEntry(eCLocAdmin* a_pLocAdmin, int a_iEntry)
	{
		for (int i = a_iEntry; i < a_pLocAdmin->m_iEntryCount - 1; i++)
			Module1.RowArraySetAt((StringTableRowArray*)&a_pLocAdmin->m_pEntries, i, GetEntry(a_pLocAdmin, i + 1));
		Module1.RowArraySetCount((StringTableRowArray*)&a_pLocAdmin->m_pEntries, a_pLocAdmin->m_iEntryCount - 1);
	}

	/// <summary>
	/// A new language: its name, and an empty text in every entry.
	/// </summary>
	public static void AddLanguage(eCLocAdmin* a_pLocAdmin, string a_strName)
	{
		AppendText((UnicodeStringArray*)&a_pLocAdmin->m_pLanguages, a_strName);
		for (int i = 0; i < a_pLocAdmin->m_iEntryCount; i++)
			AppendText(GetEntry(a_pLocAdmin, i), "");
	}

	/// <summary>
	/// Takes the language with its texts out; the current language stays on the same one, or on
	/// the one before when it was removed.
	/// </summary>
	public static void RemoveLanguage(eCLocAdmin* a_pLocAdmin, int a_iLanguage)
	{
		RemoveText((UnicodeStringArray*)&a_pLocAdmin->m_pLanguages, a_iLanguage);
		for (int i = 0; i < a_pLocAdmin->m_iEntryCount; i++)
			RemoveText(GetEntry(a_pLocAdmin, i), a_iLanguage + 1);
		if (a_pLocAdmin->m_iCurrentLanguage > 0 && (a_pLocAdmin->m_iCurrentLanguage > a_iLanguage || a_pLocAdmin->m_iCurrentLanguage == a_pLocAdmin->m_iLanguageCount))
			a_pLocAdmin->m_iCurrentLanguage--;
	}

	/// <summary>
	/// How often the current world uses the ID: the property values and the IDs of the infos'
	/// script lines that equal it.
	/// </summary>
	public static int GetRefCount(eCLocAdmin* a_pLocAdmin, int a_iEntry)
	{
		string strID = GetText(GetEntry(a_pLocAdmin, a_iEntry), 0);
		gCWorld* pWorld = Externals.GetCurrentWorld();
		int iRefCount = 0;
		for (int i = 0; pWorld != null && i < pWorld->m_iEntityCount; i++)
		{
			eCEntity* pEntity = pWorld->GetEntityAt(i);
			for (int j = 0; j < pEntity->m_iPropertySetCount; j++)
			{
				eCEntityPropertySet* pSet = (eCEntityPropertySet*)((int*)pEntity->m_pPropertySets)[j];
				for (int k = 0; k < pSet->m_iPropertyCount; k++)
					if (new string(Module1.GetText((bCString*)((int*)pSet->m_pProperties)[k] + 1)) == strID)
						iRefCount++;
			}
		}
		gCInfoManager* pInfos = gCInfoManager.GetInstance();
		for (int i = 0; pInfos != null && i < pInfos->m_iInfoCount; i++)
			for (int j = 0; j < pInfos->GetInfoAt(i)->m_iScriptCount; j++)
				for (int k = 3; k < 5; k++)
					if (new string(Module1.GetText(gCInfoManager.GetScriptLineAt(pInfos->GetInfoAt(i), j) + k)) == strID)
						iRefCount++;
		return iRefCount;
	}

	public static void RemoveUnusedIDs(eCLocAdmin* a_pLocAdmin)
	{
		for (int i = a_pLocAdmin->m_iEntryCount - 1; i >= 0; i--)
			if (GetRefCount(a_pLocAdmin, i) == 0)
				RemoveEntry(a_pLocAdmin, i);
	}

	/// <summary>
	/// Keeps the first entry of each ID.
	/// </summary>
	public static void RemoveDuplicatedIDs(eCLocAdmin* a_pLocAdmin)
	{
		for (int i = a_pLocAdmin->m_iEntryCount - 1; i >= 0; i--)
			if (FindID(a_pLocAdmin, GetText(GetEntry(a_pLocAdmin, i), 0)) < i)
				RemoveEntry(a_pLocAdmin, i);
	}

	/// <summary>
	/// Every empty text gets the entry's text in the current language.
	/// </summary>
	public static void AddMissingStrings(eCLocAdmin* a_pLocAdmin)
	{
		for (int i = 0; i < a_pLocAdmin->m_iEntryCount; i++)
			for (int j = 1; j <= a_pLocAdmin->m_iLanguageCount; j++)
				if (GetText(GetEntry(a_pLocAdmin, i), j).Length == 0)
					SetText(GetEntry(a_pLocAdmin, i), j, GetText(GetEntry(a_pLocAdmin, i), a_pLocAdmin->m_iCurrentLanguage + 1));
	}

	/// <summary>
	/// Frees the entries and the languages.
	/// </summary>
	private static void Clear(eCLocAdmin* a_pLocAdmin)
	{
		Module1.RowArrayDestroy((StringTableRowArray*)&a_pLocAdmin->m_pEntries);
		Module1.UnicodeStringArrayDestroy((UnicodeStringArray*)&a_pLocAdmin->m_pLanguages);
	}

	/// <summary>
	/// Replaces the table with the <StringTable> element; without one the table is left empty.
	/// </summary>
	public static void Read(eCLocAdmin* a_pLocAdmin, XmlElement a_xmlTable)
	{
		Clear(a_pLocAdmin);
		a_pLocAdmin->m_iCurrentLanguage = 0;
		a_pLocAdmin->m_iRevision = 0;
		if (a_xmlTable == null)
			return;
		a_pLocAdmin->m_iCurrentLanguage = int.Parse(a_xmlTable.GetAttribute("CurrentLanguage"));
		a_pLocAdmin->m_iRevision = int.Parse(a_xmlTable.GetAttribute("Revision"));
		foreach (XmlElement xmlLanguage in a_xmlTable.SelectNodes("Language"))
			AddLanguage(a_pLocAdmin, xmlLanguage.GetAttribute("Name"));
		foreach (XmlElement xmlString in a_xmlTable.SelectNodes("String"))
		{
			AddID(a_pLocAdmin, xmlString.GetAttribute("ID"), null);
			XmlNodeList arrTexts = xmlString.SelectNodes("Text");
			for (int i = 0; i < arrTexts.Count; i++)
				SetText(GetEntry(a_pLocAdmin, a_pLocAdmin->m_iEntryCount - 1), i + 1, ((XmlElement)arrTexts[i]).GetAttribute("Value"));
		}
	}

	public static XmlElement Write(eCLocAdmin* a_pLocAdmin, XmlDocument a_xmlDocument)
	{
		XmlElement xmlTable = a_xmlDocument.CreateElement("StringTable");
		xmlTable.SetAttribute("Revision", a_pLocAdmin->m_iRevision.ToString());
		xmlTable.SetAttribute("CurrentLanguage", a_pLocAdmin->m_iCurrentLanguage.ToString());
		for (int i = 0; i < a_pLocAdmin->m_iLanguageCount; i++)
		{
			XmlElement xmlLanguage = a_xmlDocument.CreateElement("Language");
			xmlLanguage.SetAttribute("Name", GetLanguage(a_pLocAdmin, i));
			xmlTable.AppendChild(xmlLanguage);
		}
		for (int i = 0; i < a_pLocAdmin->m_iEntryCount; i++)
		{
			XmlElement xmlString = a_xmlDocument.CreateElement("String");
			xmlString.SetAttribute("ID", GetText(GetEntry(a_pLocAdmin, i), 0));
			for (int j = 1; j <= a_pLocAdmin->m_iLanguageCount; j++)
				((XmlElement)xmlString.AppendChild(a_xmlDocument.CreateElement("Text"))).SetAttribute("Value", GetText(GetEntry(a_pLocAdmin, i), j));
			xmlTable.AppendChild(xmlString);
		}
		return xmlTable;
	}

	/// <summary>
	/// The table's own file: a document whose root is the <StringTable> element.
	/// </summary>
	public static void Load(eCLocAdmin* a_pLocAdmin, string a_strFileName)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(a_strFileName);
		Read(a_pLocAdmin, xmlDocument.DocumentElement);
	}

	public static void Save(eCLocAdmin* a_pLocAdmin, string a_strFileName)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.AppendChild(Write(a_pLocAdmin, xmlDocument));
		xmlDocument.Save(a_strFileName);
	}

	/// <summary>
	/// Comma separated, UTF-8: a header row "ID" plus the language names, then one row per entry.
	/// Every field is quoted, with its quotes doubled.
	/// </summary>
	public static void ExportCSV(eCLocAdmin* a_pLocAdmin, string a_strFileName)
	{
		StringBuilder strCSV = new StringBuilder();
		List<string> arrFields = new List<string> { "ID" };
		for (int i = 0; i < a_pLocAdmin->m_iLanguageCount; i++)
			arrFields.Add(GetLanguage(a_pLocAdmin, i));
		for (int i = -1; i < a_pLocAdmin->m_iEntryCount; i++)
		{
			if (i >= 0)
			{
				arrFields.Clear();
				for (int j = 0; j <= a_pLocAdmin->m_iLanguageCount; j++)
					arrFields.Add(GetText(GetEntry(a_pLocAdmin, i), j));
			}
			strCSV.Append("\"" + string.Join("\",\"", arrFields.ConvertAll(s => s.Replace("\"", "\"\""))) + "\"\r\n");
		}
		File.WriteAllText(a_strFileName, strCSV.ToString(), Encoding.UTF8);
	}

	/// <summary>
	/// Replaces the languages and entries with the file's; the current language and the revision
	/// stay.
	/// </summary>
	public static void ImportCSV(eCLocAdmin* a_pLocAdmin, string a_strFileName)
	{
		List<List<string>> arrRows = ReadCSV(File.ReadAllText(a_strFileName, Encoding.UTF8));
		Clear(a_pLocAdmin);
		for (int i = 1; i < arrRows[0].Count; i++)
			AddLanguage(a_pLocAdmin, arrRows[0][i]);
		for (int i = 1; i < arrRows.Count; i++)
		{
			AddID(a_pLocAdmin, arrRows[i][0], null);
			for (int j = 1; j < arrRows[i].Count && j <= a_pLocAdmin->m_iLanguageCount; j++)
				SetText(GetEntry(a_pLocAdmin, a_pLocAdmin->m_iEntryCount - 1), j, arrRows[i][j]);
		}
		if (a_pLocAdmin->m_iCurrentLanguage >= a_pLocAdmin->m_iLanguageCount)
			a_pLocAdmin->m_iCurrentLanguage = 0;
	}

	/// <summary>
	/// Splits CSV text into rows of fields: commas and line breaks inside quotes belong to the
	/// field, a doubled quote is one quote.
	/// </summary>
	private static List<List<string>> ReadCSV(string a_strText)
	{
		List<List<string>> arrRows = new List<List<string>> { new List<string>() };
		StringBuilder strField = new StringBuilder();
		bool bQuoted = false;
		for (int i = 0; i < a_strText.Length; i++)
		{
			char c = a_strText[i];
			if (bQuoted && c == '"' && i + 1 < a_strText.Length && a_strText[i + 1] == '"')
				strField.Append(a_strText[++i]);
			else if (c == '"')
				bQuoted = !bQuoted;
			else if (!bQuoted && (c == ',' || c == '\n'))
			{
				arrRows[arrRows.Count - 1].Add(strField.ToString());
				strField.Clear();
				if (c == '\n')
					arrRows.Add(new List<string>());
			}
			else if (bQuoted || c != '\r')
				strField.Append(c);
		}
		if (strField.Length > 0 || arrRows[arrRows.Count - 1].Count > 0)
			arrRows[arrRows.Count - 1].Add(strField.ToString());
		else
			arrRows.RemoveAt(arrRows.Count - 1);
		return arrRows;
	}
}

/// <summary>
/// The world's sector folders and sound samples: {data, count, capacity} arrays of bCString
/// pointers, read from and written to the world file with its string table.
/// </summary>
public static unsafe class gCWorldResources
{
	internal static int* s_pSectorFolders = (int*)bCMemoryAdmin.Alloc(12);
	internal static int* s_pSoundSamples = (int*)bCMemoryAdmin.Alloc(12);

	public static string GetAt(int* a_pArray, int a_iIndex)
	{
		return new string(Module1.GetText((bCString*)((int*)a_pArray[0])[a_iIndex]));
	}

	private static void Add(int* a_pArray, string a_strText)
	{
		bCString* pString = (bCString*)bCMemoryAdmin.Alloc(4);
		Module1.SetText(pString, a_strText);
		gCWorld.Append(a_pArray, (int)pString);
	}

	/// <summary>
	/// A folder path with slashes also makes each folder above it, where the world lacks it:
	/// "a/b" makes "a" and "a/b".
	/// </summary>
	public static void AddSectorFolder(string a_strPath)
	{
		string[] arrNames = a_strPath.Split('/');
		for (int i = 1; i <= arrNames.Length; i++)
		{
			string strFolder = string.Join("/", arrNames, 0, i);
			int j = 0;
			while (j < s_pSectorFolders[1] && GetAt(s_pSectorFolders, j) != strFolder)
				j++;
			if (j == s_pSectorFolders[1])
				Add(s_pSectorFolders, strFolder);
		}
	}

	public static void AddSoundSample(string a_strPath)
	{
		Add(s_pSoundSamples, a_strPath);
	}

	private static void Clear(int* a_pArray)
	{
		for (int i = 0; i < a_pArray[1]; i++)
		{
			Module1.StringDestruct((bCString*)((int*)a_pArray[0])[i]);
			bCMemoryAdmin.Free((void*)((int*)a_pArray[0])[i]);
		}
		a_pArray[1] = 0;
	}

	/// <summary>
	/// Reads the string table, the sector folders and the sound samples of the world file.
	/// </summary>
	public static void Load(XmlElement a_xmlWorld)
	{
		eCLocAdmin.Read(eCLocAdmin.GetInstance(), a_xmlWorld["StringTable"]);
		Clear(s_pSectorFolders);
		foreach (XmlElement xmlFolder in a_xmlWorld.SelectNodes("SectorFolder"))
			Add(s_pSectorFolders, xmlFolder.GetAttribute("Name"));
		Clear(s_pSoundSamples);
		foreach (XmlElement xmlSample in a_xmlWorld.SelectNodes("SoundSample"))
			Add(s_pSoundSamples, xmlSample.GetAttribute("Path"));
	}

	public static void Save(XmlElement a_xmlWorld)
	{
		a_xmlWorld.AppendChild(eCLocAdmin.Write(eCLocAdmin.GetInstance(), a_xmlWorld.OwnerDocument));
		for (int i = 0; i < s_pSectorFolders[1]; i++)
			((XmlElement)a_xmlWorld.AppendChild(a_xmlWorld.OwnerDocument.CreateElement("SectorFolder"))).SetAttribute("Name", GetAt(s_pSectorFolders, i));
		for (int i = 0; i < s_pSoundSamples[1]; i++)
			((XmlElement)a_xmlWorld.AppendChild(a_xmlWorld.OwnerDocument.CreateElement("SoundSample"))).SetAttribute("Path", GetAt(s_pSoundSamples, i));
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Sorts a_uCount elements of a_uSize bytes in place by a_pCompare (negative: first before
	/// second); elements that compare equal keep their order.
	/// </summary>
	internal static void qsort(void* a_pBase, uint a_uCount, uint a_uSize, delegate*<void*, void*, int> a_pCompare)
	{
		byte* pBase = (byte*)a_pBase;
		byte* pElement = stackalloc byte[(int)a_uSize];
		for (uint i = 1; i < a_uCount; i++)
		{
			memmove(pElement, pBase + i * a_uSize, a_uSize);
			uint j = i;
			for (; j > 0 && a_pCompare(pBase + (j - 1) * a_uSize, pElement) > 0; j--)
				memmove(pBase + j * a_uSize, pBase + (j - 1) * a_uSize, a_uSize);
			memmove(pBase + j * a_uSize, pElement, a_uSize);
		}
	}
}
