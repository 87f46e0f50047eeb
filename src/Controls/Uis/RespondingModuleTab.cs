/*
 * Builds a console tab for configuring a responding module, with its visibility state held in an
 * IVisibilityFlags object. The constructor stores the module and flags and casts the module to two
 * optional advanced types. It then calls FindActiveSettings, which switches on the sections the
 * module already uses. Build lays out the tab in a fixed order: presets, filter toggles, the axis
 * and drive groups, settings, then a summary. The filter toggles edit the same flags object that
 * FindActiveSettings sets.
 */
namespace SeltaVel.Common.Controls.Uis
{
	using Core.Help;
	using Core.Serialisation.Parameters.Prototypes;
	using Localisation;
	using Localisation.Runtime.FileManagers.Files;
	using UnityEngine;
	using Ui.Consoles;
	using Ui.Consoles.Getters;
	using Ui.Consoles.Interpretters.Subjective;
	using Ui.Consoles.Interpretters.Subjective.Choices;
	using Ui.Consoles.Interpretters.Subjective.Numbers;
	using Ui.Consoles.Segments;
	using Ui.Consoles.Styles;
	using Ui.Tips;


	public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// Loaded once by the static constructor and shared by every instance. Each lookup passes a
		/// key and English text, and the tooltips pass a width of 200.
		/// </summary>
		public static ILocFile _locFile;


		static RespondingModuleTab()
		{
			_locFile = Loc.GetFile( "Common_Controls_RespondingModuleTab" );
		}


		/// <summary>
		/// A null flags argument is replaced with a DummyVisibilityFlags, so later code can write
		/// to _flags without a null check. adv and advGov stay null when the module is not of that
		/// type, and the methods that use them check for this first.
		/// </summary>
		public RespondingModuleTab( ConsoleWindow window, IVisibilityFlags flags, IRespondingModule focus, string name )
			: base( window, focus )
		{
			this._name = name;
			this._flags = flags ?? new DummyVisibilityFlags();

			adv = _focus as AdvRespondingModule;
			advGov = _focus as AdvRespondingModuleVariableGoverner;

			this.FindActiveSettings();
		}


		/// <summary>
		/// Only ever sets flags to true and never clears them, so any section the user has already
		/// opened stays visible. For example, an AdvRespondingModule that has Instant and lacks
		/// NonReversable leaves ShowAdvSettings unchanged. Dropping Instant turns it on.
		/// </summary>
		public void FindActiveSettings()
		{
			if ( adv != null )
			{
				if ( adv.HasFlag( ResponseType.NonReversable ) || adv.NotHasFlag( ResponseType.Instant ) )
				{
					_flags.ShowAdvSettings = true;
				}
			}


			if ( _focus.HasMisc() )
			{
				_flags.ShowMiscAxis = true;
			}

			if ( _focus.HasStrafeOrHover() )
			{
				_flags.ShowStrafeAndHover = true;
			}

			if ( _focus.HasExtraDrive() )
			{
				_flags.ShowExtraDrives = true;
			}
		}


		public override Content Name
		{
			get
			{
				ToolTip tip = new ToolTip( _locFile.Get( "Tab_Responses_Tip", "Configure the reponses to all directional and misc drives", true ), 200f );

				return new Content( _name, tip );
			}
		}


		public override void Build()
		{
			DisplayPresets();

			DisplayFilters();
			DisplayTranslationAxes();
			DisplayRotationalAxes();
			ShowDriveFactors();
			DisplayMiscAxes();
			ShowCustomAxes();
			DisplaySettings();
			DisplayDescription();
		}


		/// <summary>
		/// The summary appears only when the module is an AdvRespondingModuleVariableGoverner. Its
		/// text comes from Describe and is left-justified.
		/// </summary>
		private void DisplayDescription()
		{
			if ( advGov != null )
			{
				CreateHeader( _locFile.Get( "Header_Summary", "Summary", true ), new ToolTip( _locFile.Get( "Header_Summary_Tip", "The wordy description of how the component is controlled is given here", true ), 200f ) ).SpaceAbove = HeaderSpacing;

				SubjectiveDisplay<AdvRespondingModuleVariableGoverner> output = CreateStandardSegment()
					.AddInterpretter( SubjectiveDisplay<AdvRespondingModuleVariableGoverner>.Quick( advGov, M.m<AdvRespondingModuleVariableGoverner>( I => I.Describe() ), _locFile.Get( "Display_ControlDescription_Tip", "The wordy description of how this component is controlled", true ) ) );

				output.Justify = TextAnchor.MiddleLeft;
			}
		}


		/// <summary>
		/// Scales the absolute power scale by a bonus that grows linearly from 1 at a scale of 1 to
		/// 1.5 at a scale of 4, and stays at 1.5 above that. For example, 2.5 gives 2.5 × (1 + 0.5
		/// × 0.5) = 3.125, and 4 gives 6. At a scale of 1 or less the result is just the absolute
		/// value, so -0.5 gives 0.5.
		/// </summary>
		static float PowerUseFactor( float powerScale )
		{
			powerScale = Mathf.Abs( powerScale );

			float exceedingOne = 1f;

			if ( powerScale > 1f )
			{
				exceedingOne = 1f + 0.5f * Mathf.Clamp01( ( powerScale - 1f ) / 3f );
			}

			return powerScale * exceedingOne;
		}


		/// <summary>
		/// The power scale slider is bounded by the module's MinPowerScale and MaxPowerScale and
		/// moves in steps of 0.01. Its label shows the estimated power use only when the maximum
		/// exceeds 1, which is the range where PowerUseFactor adds its bonus.
		/// </summary>
		private void DisplaySettings()
		{

			CreateHeader( _locFile.Get( "Header_Settings", "Settings", true ), new ToolTip( _locFile.Get( "Header_Settings_Tip", "Scale the output across all modes, and change the settings of the module.", true ), 200f ) );

			ScreenSegmentTable controlsBase = CreateTableSegment( 2 );

			controlsBase.SqueezeTable = false;
			controlsBase.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;

			controlsBase.AddInterpretter(
				new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(
					M.m<IRespondingModule>( I => I.MinPowerScale ), M.m<IRespondingModule>( I => I.MaxPowerScale ),
					M.m<IRespondingModule>( I => I.PowerScale.Us ), M.m<IRespondingModule>( 0.01f ), M.m<IRespondingModule>( 0f ), _focus,
					M.m<IRespondingModule>( I => I.MaxPowerScale > 1f ? _locFile.Format( "Bar_PowerScale2", "Output: x{0}, power use: x{1}", I.PowerScale.Us, Rounding.R2( PowerUseFactor( I.PowerScale.Us ) ) ) : _locFile.Format( "Bar_PowerScale", "Power scale: {0}", I.PowerScale.Us ) ),
					( I, f ) =>
						I.PowerScale.Us = f,
					( I, f ) =>
						_locFile.Format( "Bar_PowerScale_Desc", "Set the power scale factor from {0} to {1}", _focus.PowerScale, f ),
					M.m<IRespondingModule>( new ToolTip( _locFile.Get( "Bar_PowerScale_Tip", "Scales the overall power output.", true ), 200f ) ),
					"P", "power" ) );

			// The toggle for adding instant input to the resting request is shown only for
			// AdvRespondingModule. Its state is read from the AddInstantToBaseline bit of
			// ResponderSettings.
			if ( adv != null )
			controlsBase.AddInterpretter(
				new SubjectiveToggle<AdvRespondingModule>( adv,
					M.m<AdvRespondingModule>( _locFile.Get( "Toggle_AddInstantToResting", "Add instantaneous request to resting request", true ) ),
					M.m<AdvRespondingModule>( new ToolTip( _locFile.Get( "Toggle_AddInstantToResting_Tip", "When selected the instantaneous input will be added to the resting default request rather than replacing it entirely", true ), 200f ) ),
					( I, b ) => I.ResponderSettings.Us ^= ResponderFlags.AddInstantToBaseline,
					null,
					I => I.ResponderSettings.CheckFlag( ResponderFlags.AddInstantToBaseline ) ) );
		}


		/// <summary>
		/// Five toggles share a five-column table. Each toggle reads and writes one property of
		/// _flags, so changes persist in that object rather than in this tab.
		/// </summary>
		private void DisplayFilters()
		{
			ScreenSegmentTable toggles = CreateTableSegment( 5 );

			toggles.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;

			toggles.AddInterpretter(
				SubjectiveToggle<IVisibilityFlags>.Quick( _flags,
					_locFile.Get( "Toggle_StrafeAndHover", "Strafe and hover", true ), new ToolTip( _locFile.Get( "Toggle_StrafeAndHover_Tip", "Display the strafing and hover axes", true ), 200f ),
					( I, b ) => I.ShowStrafeAndHover = b,
					I => I.ShowStrafeAndHover ) );

			toggles.AddInterpretter(
				SubjectiveToggle<IVisibilityFlags>.Quick( _flags,
					_locFile.Get( "Toggle_ExtraDrives", "Extra drives", true ), new ToolTip( _locFile.Get( "Toggle_ExtraDrives_Tip", "Display the secondary and tertiary drives", true ), 200f ),
					( I, b ) => I.ShowExtraDrives = b,
					I => I.ShowExtraDrives ) );

			toggles.AddInterpretter(
				SubjectiveToggle<IVisibilityFlags>.Quick( _flags,
					_locFile.Get( "Toggle_MiscAxes", "Misc axes", true ), new ToolTip( _locFile.Get( "Toggle_MiscAxes_Tip", "Display the misc axes", true ), 200f ),
					( I, b ) => I.ShowMiscAxis = b,
					I => I.ShowMiscAxis ) );

			toggles.AddInterpretter(
				SubjectiveToggle<IVisibilityFlags>.Quick( _flags,
					_locFile.Get( "Toggle_CustomAxes", "Custom axes", true ), new ToolTip( _locFile.Get( "Toggle_CustomAxes_Tip", "Display the custom axes", true ), 200f ),
					( I, b ) => I.ShowCustomAxis = b,
					I => I.ShowCustomAxis ) );

			toggles.AddInterpretter(
				SubjectiveToggle<IVisibilityFlags>.Quick( _flags,
					_locFile.Get( "Toggle_AdvSettings", "Adv settings", true ), new ToolTip( _locFile.Get( "Toggle_AdvSettings_Tip", "Show the adv settings such as incremental and non-reversible options.", true ), 200f ),
					( I, b ) => I.ShowAdvSettings = b,
					I => I.ShowAdvSettings ) );
		}


		private IVisibilityFlags _flags;


		private string _name;


		AdvRespondingModule adv;


		AdvRespondingModuleVariableGoverner advGov;


		/// <summary>
		/// Used only as the space above the summary header.
		/// </summary>
		private float HeaderSpacing = 20f;
	}
}
