// Stand-in for the Easy Save 2 plug-in: ES2 (local save/load) and ES2Web (ES2.php over WWW).
//
// Ids: "path?savelocation=file|playerprefs&tag=name" (savelocation defaults to file, tag to "").
// A "file" lives at Application.persistentDataPath/path (folders are made; rooted paths are kept);
// a "playerprefs" file is the PlayerPrefs string under the key path. Both hold the same text.
//
// File format (plain UTF-8 text), a list of entries, each one:
//     tag=<name> length=<n>\n
//     <exactly n characters of value>\n
// n counts .NET chars (UTF-16 units, so bytes for ASCII). The value is kept as it is, with no
// escaping: '$', '|', newlines all round-trip. A file that does not start with "tag=" is raw text:
// it gives its whole text for every tag (so a plain level text written by SaveRaw loads as any tag).
// Non-string values are written in invariant culture; byte[] as base64; arrays as "<n>:<chars>"
// per element, one after another.
//
// ES2.php (POST, form fields urlencoded; the URL keeps its own query too): mode=upload|download|delete,
// webfilename, tag (when the URL has one), username, password (MD5 hex), data (upload: a file in the
// format above with one entry). Reply: the exact two-digit body "NN" is an error (04 = no such
// file/tag); anything else is success, and a download's body is the stored file (all its entries,
// or the one entry when a tag is given), byte for byte.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;


public static class ES2
{
	internal class Id
	{
		public string path = "";
		public string tag = "";
		public bool hasTag;
		public bool prefs;
	}

	internal static Id Parse(string identifier)
	{
		Id id = new Id();
		string query = "";
		int q = identifier.IndexOf('?');
		if (q >= 0) {
			id.path = identifier.Substring(0, q);
			query = identifier.Substring(q + 1);
		} else
			id.path = identifier;
		foreach (string part in query.Split('&')) {
			int eq = part.IndexOf('=');
			if (eq < 0)
				continue;
			string key = part.Substring(0, eq).ToLowerInvariant();
			string value = Uri.UnescapeDataString(part.Substring(eq + 1));
			if (key == "tag") {
				id.tag = value;
				id.hasTag = true;
			} else if (key == "savelocation")
				id.prefs = value.ToLowerInvariant() == "playerprefs";
		}
		return id;
	}

	static string FullPath(string path)
	{
		if (Path.IsPathRooted(path))
			return path;
		return Path.Combine(Application.persistentDataPath, path);
	}

	// Whole text of the file, or null when there is none.
	internal static string ReadText(Id id)
	{
		if (id.prefs)
			return PlayerPrefs.HasKey(id.path) ? PlayerPrefs.GetString(id.path) : null;
		string full = FullPath(id.path);
		return File.Exists(full) ? File.ReadAllText(full, Encoding.UTF8) : null;
	}

	internal static void WriteText(Id id, string text)
	{
		if (id.prefs) {
			PlayerPrefs.SetString(id.path, text);
			return;
		}
		string full = FullPath(id.path);
		string dir = Path.GetDirectoryName(full);
		if (!string.IsNullOrEmpty(dir))
			Directory.CreateDirectory(dir);
		File.WriteAllText(full, text, new UTF8Encoding(false));
	}

	// Entries of a tagged file in order, or null for a raw file.
	internal static List<KeyValuePair<string, string>> ParseEntries(string text)
	{
		if (!text.StartsWith("tag="))
			return null;
		List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
		int pos = 0;
		while (pos < text.Length && text.IndexOf("tag=", pos, StringComparison.Ordinal) == pos) {
			int eol = text.IndexOf('\n', pos);
			if (eol < 0)
				throw new FormatException("ES2: bad entry header");
			string header = text.Substring(pos + 4, eol - pos - 4).TrimEnd('\r');
			int lp = header.LastIndexOf(" length=", StringComparison.Ordinal);
			if (lp < 0)
				throw new FormatException("ES2: bad entry header: " + header);
			string tag = header.Substring(0, lp);
			int n = int.Parse(header.Substring(lp + 8), CultureInfo.InvariantCulture);
			int start = eol + 1;
			if (start + n > text.Length)
				throw new FormatException("ES2: entry " + tag + " is cut short");
			entries.Add(new KeyValuePair<string, string>(tag, text.Substring(start, n)));
			pos = start + n;
			if (pos < text.Length && text[pos] == '\r')
				pos++;
			if (pos < text.Length && text[pos] == '\n')
				pos++;
		}
		return entries;
	}

	internal static string FormatEntry(string tag, string value)
	{
		return "tag=" + tag + " length=" + value.Length.ToString(CultureInfo.InvariantCulture) + "\n" + value + "\n";
	}

	static string FormatEntries(List<KeyValuePair<string, string>> entries)
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> e in entries)
			sb.Append(FormatEntry(e.Key, e.Value));
		return sb.ToString();
	}

	// Value text of tag in a file's text; a raw file answers any tag; without the tag asked for, an
	// untagged id gets the first entry. Null when absent.
	internal static string FindTag(string text, string tag, bool hasTag)
	{
		List<KeyValuePair<string, string>> entries = ParseEntries(text);
		if (entries == null)
			return text;
		foreach (KeyValuePair<string, string> e in entries)
			if (e.Key == tag)
				return e.Value;
		if (!hasTag && entries.Count > 0)
			return entries[0].Value;
		return null;
	}

	internal static string ToText(object value)
	{
		if (value == null)
			return "";
		if (value is string)
			return (string)value;
		if (value is byte[])
			return Convert.ToBase64String((byte[])value);
		if (value is Array) {
			StringBuilder sb = new StringBuilder();
			foreach (object o in (Array)value) {
				string s = ToText(o);
				sb.Append(s.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(s);
			}
			return sb.ToString();
		}
		if (value is IFormattable)
			return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
		return value.ToString();
	}

	internal static object FromText(string text, Type type)
	{
		if (type == typeof(string))
			return text;
		if (type == typeof(byte[]))
			return Convert.FromBase64String(text);
		if (type.IsArray) {
			Type et = type.GetElementType();
			List<object> items = new List<object>();
			int pos = 0;
			while (pos < text.Length) {
				int colon = text.IndexOf(':', pos);
				int n = int.Parse(text.Substring(pos, colon - pos), CultureInfo.InvariantCulture);
				items.Add(FromText(text.Substring(colon + 1, n), et));
				pos = colon + 1 + n;
			}
			Array a = Array.CreateInstance(et, items.Count);
			for (int i = 0; i < items.Count; i++)
				a.SetValue(items[i], i);
			return a;
		}
		if (type.IsEnum)
			return Enum.Parse(type, text);
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void SaveText(string identifier, string value)
	{
		Id id = Parse(identifier);
		string old = ReadText(id);
		List<KeyValuePair<string, string>> entries = old == null ? null : ParseEntries(old);
		if (entries == null)
			entries = new List<KeyValuePair<string, string>>();
		int i = entries.FindIndex(e => e.Key == id.tag);
		KeyValuePair<string, string> entry = new KeyValuePair<string, string>(id.tag, value);
		if (i >= 0)
			entries[i] = entry;
		else
			entries.Add(entry);
		WriteText(id, FormatEntries(entries));
	}

	static string LoadText(string identifier)
	{
		Id id = Parse(identifier);
		string text = ReadText(id);
		if (text == null)
			throw new FileNotFoundException("ES2: no data at " + identifier);
		string value = FindTag(text, id.tag, id.hasTag);
		if (value == null)
			throw new KeyNotFoundException("ES2: no tag '" + id.tag + "' in " + identifier);
		return value;
	}

	public static void Save<T>(T param, string identifier)
	{
		SaveText(identifier, ToText(param));
	}

	public static void Save<T>(T[] param, string identifier)
	{
		SaveText(identifier, ToText(param));
	}

	public static T Load<T>(string identifier)
	{
		return (T)FromText(LoadText(identifier), typeof(T));
	}

	public static T[] LoadArray<T>(string identifier)
	{
		return (T[])FromText(LoadText(identifier), typeof(T[]));
	}

	// Writes bytes as the whole file (any tag in the id is ignored).
	public static void SaveRaw(byte[] bytes, string identifier)
	{
		string text = Encoding.UTF8.GetString(bytes);
		if (text.Length > 0 && text[0] == '\uFEFF')
			text = text.Substring(1);
		WriteText(Parse(identifier), text);
	}

	public static void SaveRaw(string text, string identifier)
	{
		WriteText(Parse(identifier), text);
	}


	public static bool Exists(string identifier)
	{
		Id id = Parse(identifier);
		string text = ReadText(id);
		if (text == null)
			return false;
		return !id.hasTag || FindTag(text, id.tag, true) != null;
	}

	// With a tag, removes that entry; otherwise removes the whole file.
	public static void Delete(string identifier)
	{
		Id id = Parse(identifier);
		if (id.hasTag) {
			string text = ReadText(id);
			List<KeyValuePair<string, string>> entries = text == null ? null : ParseEntries(text);
			if (entries != null) {
				entries.RemoveAll(e => e.Key == id.tag);
				WriteText(id, FormatEntries(entries));
			}
			return;
		}
		if (id.prefs) {
			PlayerPrefs.DeleteKey(id.path);
			return;
		}
		string full = FullPath(id.path);
		if (File.Exists(full))
			File.Delete(full);
		else if (Directory.Exists(full))
			Directory.Delete(full, true);
	}

	// File names (no folder) in a folder under persistentDataPath, optionally only those ending with
	// extension.
	public static string[] GetFiles(string path, string extension = "")
	{
		string full = FullPath(Parse(path).path);
		if (!Directory.Exists(full))
			return new string[0];
		List<string> names = new List<string>();
		foreach (string f in Directory.GetFiles(full)) {
			string name = Path.GetFileName(f);
			if (string.IsNullOrEmpty(extension) || name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
				names.Add(name);
		}
		names.Sort(StringComparer.Ordinal);
		return names.ToArray();
	}
}

public class ES2Web
{
	public const string DefaultUsername = "ES2";
	public const string DefaultPassword = "65w84e4p994z3Oq";

	public string url;
	public string username = DefaultUsername;
	public string password = DefaultPassword;
	public bool isDone;
	public bool isError;
	public string error = "";
	public string errorCode = "";
	// The body of the last successful download.
	public string text = "";

	string webfilename = "";
	string tag;

	public ES2Web(string url)
	{
		this.url = url;
		int q = url.IndexOf('?');
		if (q < 0)
			return;
		foreach (string part in url.Substring(q + 1).Split('&')) {
			int eq = part.IndexOf('=');
			if (eq < 0)
				continue;
			string key = part.Substring(0, eq).ToLowerInvariant();
			string value = Uri.UnescapeDataString(part.Substring(eq + 1));
			if (key == "webfilename")
				webfilename = value;
			else if (key == "tag")
				tag = value;
		}
	}

	static string Md5(string s)
	{
		using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) {
			StringBuilder sb = new StringBuilder();
			foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s)))
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}

	static string Describe(string code)
	{
		switch (code) {
		case "01": return "Incorrect username or password.";
		case "02": return "Could not reach the database.";
		case "03": return "Could not write the data.";
		case "04": return "No data exists for this file or tag.";
		case "05": return "No data was uploaded.";
		case "06": return "Unknown mode.";
		default: return "Error " + code + ".";
		}
	}

	IEnumerator Send(string mode, string data)
	{
		isDone = false;
		isError = false;
		error = "";
		errorCode = "";
		WWWForm form = new WWWForm();
		form.AddField("mode", mode);
		form.AddField("webfilename", webfilename);
		if (tag != null)
			form.AddField("tag", tag);
		form.AddField("username", username);
		form.AddField("password", Md5(password));
		if (data != null)
			form.AddField("data", data);
		WWW www = new WWW(url, form);
		yield return www;
		isDone = true;
		if (!string.IsNullOrEmpty(www.error)) {
			isError = true;
			errorCode = "00";
			error = www.error;
			yield break;
		}
		string body = www.text ?? "";
		if (body.Length == 2 && char.IsDigit(body[0]) && char.IsDigit(body[1])) {
			isError = true;
			errorCode = body;
			error = Describe(body);
			yield break;
		}
		if (mode == "download")
			text = body;
	}

	public IEnumerator Download()
	{
		return Send("download", null);
	}

	// Uploads data as a file with one entry, tagged with the URL's tag.
	public IEnumerator Upload<T>(T data)
	{
		return Send("upload", ES2.FormatEntry(tag ?? "", ES2.ToText(data)));
	}

	public IEnumerator Delete()
	{
		return Send("delete", null);
	}

	// Stores the downloaded file as it is, for ES2.Load.
	public void SaveToFile(string identifier)
	{
		ES2.WriteText(ES2.Parse(identifier), text);
	}

	public T Load<T>(string tag)
	{
		string value = ES2.FindTag(text, tag, true);
		if (value == null)
			throw new KeyNotFoundException("ES2Web: no tag '" + tag + "' in the download");
		return (T)ES2.FromText(value, typeof(T));
	}
}
