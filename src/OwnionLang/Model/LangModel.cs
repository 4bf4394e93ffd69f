using System.Collections.Generic;
using Json.Parser;
using Ownion.Model;
using OwnionLang.Type.Enum;
using UnityEngine;

namespace OwnionLang.Model
{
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

		public Language GetLang()
		{
			return _lang;
		}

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

		public int GetFileIdFromFilename(string filename)
		{
			return _filenames.IndexOf(filename);
		}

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
