using System.Collections.Generic;
using Ownion.Event;

namespace Prisaro.Event
{
	public class DialogEvent : MVCEvent
	{
		//Handle dialogs

		public static readonly int INIT_DIALOG			= EventIdProvider.GetNextId("DialogEvent.INIT_DIALOG");

		//It's useless to launch an event. just call ManagerDialog.startDialog(id, file);
		public static readonly int START_DIALOG			= EventIdProvider.GetNextId("DialogEvent.START_DIALOG");

		//It's useless to launch an event. just call ManagerDialog.nextLine();
		public static readonly int NEXT_LINE			= EventIdProvider.GetNextId("DialogEvent.NEXT_LINE");

		//no need to use this event if you have DialogionDisplay.List component on your gameObject
		public static readonly int LAST_LINE_REACHED	= EventIdProvider.GetNextId("DialogEvent.LAST_LINE_REACHED");

		public static readonly int END_DIALOG			= EventIdProvider.GetNextId("DialogEvent.END_DIALOG");
		//no need to use this event if you have DialogionDisplay.List component on your gameObject
		public static readonly int DIALOG_ENDED			= EventIdProvider.GetNextId("DialogEvent.DIALOG_ENDED");

		/// <summary>
		/// Stays empty when the dialog-id constructor is used, so handlers get no file name then.
		/// </summary>
		public string dialogFile = string.Empty;
		public uint dialogId;

		/// <summary>
		/// True unless a constructor is given false.
		/// </summary>
		public bool closable = true;

		/// <summary>
		/// Leaves dialogFile empty, dialogId 0 and closable true.
		/// </summary>
		public DialogEvent(int eventId)
			: base(eventId)
		{

		}

		public DialogEvent(int eventId, string dialogFile, uint dialogId, bool closable = true)
			: base(eventId)
		{
			this.dialogFile = dialogFile;
			this.dialogId = dialogId;
			this.closable = closable;
		}

		/// <summary>
		/// No file is given here, so dialogFile keeps its empty default.
		/// </summary>
		public DialogEvent(int eventId, uint dialogId, bool closable = true) : base(eventId) {
			this.dialogId = dialogId;
			this.closable = closable;
		}
	}
}
