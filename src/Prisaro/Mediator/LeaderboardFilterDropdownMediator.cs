/*
 * Fills the leaderboard filter dropdown on this object with one entry: the world filter's
 * translated text in upper case, looked up through the LangModel once models are ready.
 */
using UnityEngine;
using Ownion.Event;
using System.Collections.Generic;
using OwnionLang.Type;
using OwnionLang.Model;
using OwnionLang.Event;
using Ownion.Mediator;
using Prisaro.Event;

namespace Prisaro.Mediator
{
	[AddComponentMenu( "Scripts/Prisaro/Mediator/GUI/LeaderboardFilterDropdownMediator" )]
	[RequireComponent( typeof( DropdownMediator ) )]
	public class LeaderboardFilterDropdownMediator : AbstractMediator 
	{
		[Header( "World Filter Translation" )]
		
		[SerializeField]
		private TranslationTuple _worldLeaderboardTranslation;
		
		[SerializeField]
		[Header( "Facebook Filter Translation" )]
		private TranslationTuple _facebookLeaderboardTranlsation;
		
		protected LangModel _langModel;
		protected DropdownMediator _dropdown;
		
		public override void Initialize ()
		{
			_dropdown = GetComponent<DropdownMediator>();
			
			// The model is awaited rather than fetched directly, so its text lookup is only used
			// in ModelsReady.
			_langModel = WaitModel<LangModel>();
		}
		
		public override void ModelsReady ()
		{
			// Loads the translation file named by the tuple, reads its key, and passes the
			// single-item list to Fill along with 0.
			_dropdown.Fill( new List<string>() { _langModel.GetText( _langModel.LoadFileFromName( _worldLeaderboardTranslation.file ), _worldLeaderboardTranslation.key ).ToUpper() }, 0 );
		}
	}	
}
