using System.Collections.Generic;
using DialogTool.Enum;
using DialogTool.Type;
using Json.Parser;

namespace Prisaro.Parser
{
	public class DialogParser
	{
		private static readonly string ID = "id";
		private static readonly string LOCALIZED_NAME_ID = "localized_name_id";
		private static readonly string FACIAL_EXPRESSIONS = "facial_expressions";
		private static readonly string TYPE = "type";
		private static readonly string THUMBNAIL = "thumbnail";
		private static readonly string TRANSLATED_FILE = "translated_file";
		private static readonly string DIALOGS = "dialogs";
		private static readonly string HORIZONTAL_LAYOUT = "horizontal_layout";
		private static readonly string VERTICAL_LAYOUT = "vertical_layout";
		private static readonly string LINES = "lines";
		private static readonly string ACTOR_ID = "actor_id";
		private static readonly string FACIAL_EXPRESSION = "facial_expression";
		private static readonly string LOCALIZED_TEXT_ID = "localized_text_id";
		private static readonly string RICH_TEXT = "rich_text";
		private static readonly string STRING_VARS = "string_vars";

		public static DialogActor ParseActor(JSON json)
		{
			DialogActor actor = new DialogActor();
			actor.id = json.ToInt(ID);
			actor.localizedNameId = json.ToString(LOCALIZED_NAME_ID);
			JSON[] expressions = json.ToArray<JSON>(FACIAL_EXPRESSIONS);
			for (int i = 0; i < expressions.Length; i++)
			{
				FacialExpression expression = new FacialExpression();
				expression.type = expressions[i].ToInt(TYPE);
				string thumbnail = expressions[i].ToString(THUMBNAIL);
				expression.thumbnail = thumbnail != null ? thumbnail : string.Empty;
				actor.facialExpressions.Add(expression);
			}
			return actor;
		}

		public static Dictionary<uint, Dialog> ParseDialogFile(JSON json)
		{
			Dictionary<uint, Dialog> dialogs = new Dictionary<uint, Dialog>();
			string translatedFile = json.ToString(TRANSLATED_FILE);
			JSON[] dialogJsons = json.ToArray<JSON>(DIALOGS);
			for (int i = 0; i < dialogJsons.Length; i++)
			{
				Dialog dialog = ParseDialog(dialogJsons[i]);
				dialog.translatedFile = translatedFile;
				dialogs[dialog.uid] = dialog;
			}
			return dialogs;
		}

		private static Dialog ParseDialog(JSON json)
		{
			Dialog dialog = new Dialog();
			dialog.uid = json.ToUInt32(ID);
			string horizontal = json.ToString(HORIZONTAL_LAYOUT);
			if (!string.IsNullOrEmpty(horizontal))
			{
				dialog.backgroundLayout.horizontalLayout = (DialogBackgroundHorizontalLayoutType)System.Enum.Parse(typeof(DialogBackgroundHorizontalLayoutType), horizontal);
			}
			string vertical = json.ToString(VERTICAL_LAYOUT);
			if (!string.IsNullOrEmpty(vertical))
			{
				dialog.backgroundLayout.verticalLayout = (DialogBackgroundVerticalLayoutType)System.Enum.Parse(typeof(DialogBackgroundVerticalLayoutType), vertical);
			}
			JSON[] lines = json.ToArray<JSON>(LINES);
			for (int i = 0; i < lines.Length; i++)
			{
				DialogLine line = new DialogLine();
				line.actorId = lines[i][ACTOR_ID] != null ? lines[i].ToInt(ACTOR_ID) : -1;
				line.facialExpression = lines[i].ToInt(FACIAL_EXPRESSION);
				line.localizedTextId = lines[i].ToString(LOCALIZED_TEXT_ID);
				line.isRichText = lines[i].ToBoolean(RICH_TEXT);
				string[] vars = lines[i].ToArray<string>(STRING_VARS);
				line.stringVars = vars.Length > 0 ? new List<string>(vars) : null;
				dialog.lines.Add(line);
			}
			return dialog;
		}
	}
}
