/*
 * Forwards every Unity log message to the dispatcher as DEBUG_LOG events, with a throttle. SendLog
 * formats each message and queues it. Update dispatches at most one queued line per call, and only
 * once _timeBeetweenLog seconds have passed since the previous one.
 */
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Service;
using Ownion.ICommand;
using Ownion.Event;
using Avocadow.Debug;
using System.Collections.Generic;
using System.Security.Principal;
using UnityEngine;

namespace Prisaro.Service
{
	public class DebugLogOnServerService : AbstractService 
	{
		private float _timeToSendLog = 0;
		private Queue<string> _logs = new Queue<string>();
		private float _timeBeetweenLog = 0.5f;

		public DebugLogOnServerService () : base()
		{
		}

		public override void Start()
		{
			Application.logMessageReceived += SendLog;
		}

		public override void Stop()
		{
			Application.logMessageReceived -= SendLog;
		}

		public override void Update()
		{
            if (Time.time > _timeToSendLog && _logs.Count > 0)
            {
                // For example, three lines queued at time 10 go out at about 10, 10.5 and 11.
                _timeToSendLog = Time.time + _timeBeetweenLog;
				Dispatcher.Dispatch(new MVCEvent<string>(ApplicationEvent.DEBUG_LOG, _logs.Dequeue()));
            }
		}

		public void SendLog(string message, string stacktrace, LogType logType)
		{
			if(message.Contains("Animator has not been initialized."))
			{
				return;
			}

			// Prefixes realtimeSinceStartup, the seconds since the application started.
			message = "(" + Time.realtimeSinceStartup + ") " + message;

			if (logType == LogType.Exception)
			{
				message = "Exception " + message + ".";
			}

			// Messages containing "[UserModel]" keep their stack trace whatever their log type.
			if (logType == LogType.Error || logType == LogType.Exception || logType == LogType.Assert || message.Contains("[UserModel]"))
			{
				message = message + " STACK " + stacktrace;
			}

			// Newlines become ". " and double quotes are escaped, so each entry stays on one line
			// with no bare quote.
			message = message.Replace("\n", ". ");
			message = message.Replace("\"", "\\\"");

			string logMessage = string.Format("[{0}]   {1}", logType.ToString(), message);

			_logs.Enqueue(logMessage);
		}
	}
}
