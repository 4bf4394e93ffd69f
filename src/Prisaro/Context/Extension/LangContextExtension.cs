/*
 * Extends the library language extension with a default-language choice limited to the languages
 * the game supports, plus a controller that stores language switches, and binds PrisaroLangModel
 * as a singleton.
 */
#region "Imports"
using Prisaro.Model;
using Prisaro.Controller;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using OwnionLang.Context;
using OwnionLang.Kernel;
using OwnionLang.Type.Enum;
using OwnionLang.Type;
using UnityEngine;
using System.Runtime.InteropServices;
using OwnionLang.Event;
using LangParticles = OwnionLang.Type.Enum.Language.LangParticles;
#endregion

namespace Prisaro.Context.Extension
{
	public class LangContextExtension : OwnionLang.Context.LangContextExtension
	{
		/// <summary>
		/// The Optional and DefaultParameterValue attributes let callers leave out defaultLang, in
		/// which case it becomes EN_US.
		/// </summary>
		public LangContextExtension( string translatedFileRoot, [Optional, DefaultParameterValue(LangParticles.EN_US)] LangParticles defaultLang ) : base( translatedFileRoot, defaultLang )
		{}

		/// <summary>
		/// Hides the base GetDefaultLang with new, so which method runs depends on the type named
		/// at the call site.
		/// </summary>
		public static new LangParticles GetDefaultLang()
		{
			LangParticles lang = LanguageParticlesUnityWrapper.GetLangParticle( Application.systemLanguage );

			// The system language is kept only if PrisaroLangModel.LANGS contains it. Any other
			// value, for example one that is not listed, falls back to EN_US.
			if( PrisaroLangModel.LANGS.Contains( lang ) )
				return lang;
			
			return LangParticles.EN_US;
		}
		
		public override void BindExtensionControllers ()
		{
			// Base controllers are bound first, and SWITCH_LANG gets StoreLangController in
			// addition.
			base.BindExtensionControllers ();
			BindController<StoreLangController>( LangEvent.SWITCH_LANG );
		}
		
		/// <summary>
		/// Does not call the base method, so this override binds only PrisaroLangModel.
		/// </summary>
		public override void BindExtensionModels ()
		{
			BindModelAsSingleton<PrisaroLangModel>();
		}
	}
}
