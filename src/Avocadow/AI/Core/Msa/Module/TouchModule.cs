using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class TouchModule : AbstractModule
	{
		public static readonly string TOUCHER_TEAM = "Player";

		private Contact _contact;
		private bool _inClickZone;
		private bool _skipNextFrame;
		private Signal<TouchModule> _enterClickZone = new Signal<TouchModule>();
		private Signal<TouchModule> _exitClickZone = new Signal<TouchModule>();

		public TouchModule(Contact contact)
		{
			_contact = contact;
		}

		public Signal<TouchModule> enterClickZone
		{
			get { return _enterClickZone; }
		}

		public Signal<TouchModule> exitClickZone
		{
			get { return _exitClickZone; }
		}

		public void ForceClickAreaComputation()
		{
			_inClickZone = false;
			if (Owner != null && Owner.environment != null)
			{
				ComputeClickArea(Owner.environment);
			}
		}

		public void SkipNextFrame()
		{
			_skipNextFrame = true;
		}

		public override void Update(Environment environment, float deltaTime)
		{
			if (_skipNextFrame)
			{
				_skipNextFrame = false;
				return;
			}
			ComputeClickArea(environment);
		}

		private void ComputeClickArea(Environment environment)
		{
			bool inside = false;
			Vector3 center = Owner.position + _contact.offset;
			foreach (Agent toucher in environment.GetTeamByName(TOUCHER_TEAM).agents)
			{
				if (toucher != Owner && toucher.environment == environment && Vector3.Distance(toucher.position, center) <= _contact.clickableDistance)
				{
					inside = true;
				}
			}
			if (inside != _inClickZone)
			{
				_inClickZone = inside;
				if (inside)
				{
					_enterClickZone.Execute(this);
				}
				else
				{
					_exitClickZone.Execute(this);
				}
			}
		}
	}
}
