using System.Collections.Generic;
using Json.Parser;
using Ownion.Model;
using OwnionLang.Type.Enum;
using UnityEngine;

namespace OwnionLang.Model
{
	/// <summary>
	/// The texts of the game in the current language. A translated file is a JSON object of texts by key, read
	/// from the Resources at translatedFileRoot + language particles + "/" + file name; LoadFileFromName gives
	/// each file an id that GetText reads it by. Setting another language reads the loaded files again in it,
	/// under the same ids. The state is DONE once a language is set.
	/// </summary>
	public class LangModel : AbstractStateModel
	{
		private string _translatedFileRoot = string.Empty;
		private Language _lang;
		private readonly List<string> _filenames = new List<string>();
		private readonly List<Dictionary<string, string>> _texts = new List<Dictionary<string, string>>();

		public string translatedFileRoot
		{
			get { return _translatedFileRoot; }
		}

		/// <summary>The current language, null until one is set.</summary>
		public Language GetLang()
		{
			return _lang;
		}

		/// <summary>Texts are read from now on in lang, under translatedFileRoot; loaded files are read again.</summary>
		public void SetLang(string translatedFileRoot, Language lang)
		{
			_translatedFileRoot = translatedFileRoot;
			_lang = lang;
			for (int fileId = 0; fileId < _filenames.Count; fileId++)
			{
				_texts[fileId] = ReadFile(_filenames[fileId]);
			}
			state = ModelState.DONE;
		}

		/// <summary>The id of the file, read on its first call.</summary>
		public int LoadFileFromName(string filename)
		{
			int fileId = GetFileIdFromFilename(filename);
			if (fileId < 0)
			{
				fileId = _filenames.Count;
				_filenames.Add(filename);
				_texts.Add(ReadFile(filename));
			}
			return fileId;
		}

		/// <summary>The id of a loaded file, -1 for a file not loaded.</summary>
		public int GetFileIdFromFilename(string filename)
		{
			return _filenames.IndexOf(filename);
		}

		/// <summary>The text of key in the file; a text missing reads as its key.</summary>
		public string GetText(int fileId, string key)
		{
			string text;
			if (fileId >= 0 && fileId < _texts.Count && _texts[fileId].TryGetValue(key, out text))
			{
				return text;
			}
			return key;
		}

		private Dictionary<string, string> ReadFile(string filename)
		{
			Dictionary<string, string> texts = new Dictionary<string, string>();
			if (_lang == null)
			{
				return texts;
			}
			string path = _translatedFileRoot + _lang.particles + "/" + filename;
			TextAsset asset = Resources.Load<TextAsset>(path);
			if (asset == null)
			{
				Debug.LogWarning("LangModel: no translated file " + path);
				return texts;
			}
			JSON json = new JSON();
			json.serialized = asset.text;
			foreach (string key in json.fields.Keys)
			{
				texts[key] = json.ToString(key);
			}
			Resources.UnloadAsset(asset);
			return texts;
		}
	}
}
