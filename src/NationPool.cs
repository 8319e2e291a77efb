/*
 * Loads nation and language records from XML into two static lookup tables through Unity
 * coroutines, and serves them through static getters. Read clears and refills the nation table,
 * then awaits ReadLanguage, and ReRead simply reruns Read. The tables are shared by all instances,
 * so they are empty or partial while a read is running.
 */
using System.Collections;
using System.Collections.Generic;

public class NationPool: IDatabase {
	public NationPool() { }

	// <summary>
	// 국정보를 저장해둠.
	// </summary>
	private static Dictionary<byte, NationInfo> nationTable = new Dictionary<byte, NationInfo>();

	// <summary>
	// 언어 정보를 저장해둠.
	// </summary>
	private static Dictionary<string, LanguageData> languageTable = new Dictionary<string, LanguageData>();

	public override IEnumerator Read() {
		nationTable.Clear();

		NationInfo nationInfo = new NationInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(nationInfo, "Data/nation"));
		// alList is read only after the loading coroutine has been awaited.
		List<object> data = XmlHelper.GetInstance().alList;

		foreach (object info in data) {
			nationInfo = (NationInfo)info;
			// Dictionary.Add throws on a duplicate id, which stops the coroutine.
			nationTable.Add(nationInfo.id, nationInfo);
		}
		
		yield return GameManager.GetInstance().StartCoroutine(ReadLanguage());
	}

	public IEnumerator ReadLanguage() {
		languageTable.Clear();

		LanguageData languageInfo = new LanguageData();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(languageInfo, "Data/language"));
		List<object> data = XmlHelper.GetInstance().alList;

		foreach (object info in data) {
			languageInfo = (LanguageData)info;
			if (languageInfo.id == 0) continue;	// 0은 out of range. skip

			// Keyed by name, so a repeated name throws.
			languageTable.Add(languageInfo.name, languageInfo);
		}
	}

	public override IEnumerator ReRead() {
		// Read is awaited, so ReRead ends once the tables are refilled.
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

	/// <summary>
	/// 국정보 정보를 리턴
	/// </summary>
	/// 
	/// <param name="id">없는 id이면 null을 리턴</param>
	/// <returns>국정보</returns>
	public static NationInfo GetNationInfo(byte id) {
		if (nationTable.ContainsKey(id)) return nationTable[id];

		return null;
	}

	public static List<LanguageData> GetLanguageList() {
		// The values are copied into a new list, so callers can change the list without touching
		// the table.
		List<LanguageData> list = new List<LanguageData>();
		foreach (LanguageData data in languageTable.Values) {
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Returns the live table rather than a copy, and the next Read clears it.
	/// </summary>
	public static Dictionary<byte, NationInfo> GetNationTable() {
		return nationTable;
	}
}
