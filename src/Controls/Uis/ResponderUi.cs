/*
 * Builds a tabbed console window for editing a set of responding modules and stimulus control
 * modules belonging to one live subject. The caller fills the two public lists before the window
 * is built: BuildInterface adds one tab per responding module, then one per control module, then
 * an optional tab from a factory. DummyVisibilityFlags provides a flags object with every section
 * shown. While the window is active, an optional callback receives the UI on each late update.
 */
using SeltaVel.Common.Controls.AdvStimulii;
using SeltaVel.Core.Widgets;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Displayer.Types;
using System;
using System.Collections.Generic;

namespace SeltaVel.Common.Controls.Uis
{
    public class DummyVisibilityFlags : IVisibilityFlags
    {
        public bool ShowStrafeAndHover { get; set; } = true;

        public bool ShowMiscAxis { get; set; } = true;

        public bool ShowExtraDrives { get; set; } = true;

        public bool ShowCustomAxis { get; set; } = true;

        public bool ShowAdvSettings { get; set; } = true;

        public DummyVisibilityFlags()
        {
        }
    }

    public class ResponderUi : ConsoleUi<IAlive>
    {
        /// <summary>
        /// Read when the interface is built, so entries added later get no tab until the window is
        /// built again.
        /// </summary>
        public readonly List<NamedItem<IRespondingModule>> RespondingModule = new List<NamedItem<IRespondingModule>>();

        public readonly List<NamedItem<AdvStimuliiModule>> ControlModule = new List<NamedItem<AdvStimuliiModule>>();

        private readonly string _name;

        private IVisibilityFlags _flags;

        /// <summary>
        /// Optional factory for a last extra tab; it may be null or return null.
        /// </summary>
        private Func<ConsoleWindow, SuperScreen> _fnSpecialTab;

        public Action<ResponderUi> fnOptional = null;

        /// <summary>
        /// The UI stays valid only while the focused subject has not been deleted.
        /// </summary>
        public override bool StillHasAValidSubject() => _focus.IsNotDeleted;

        public override void SetGuiSettings()
        {
            base.SetGuiSettings();
            // Set after the base call, so it is applied on top of the base settings.
            GuiSettings.QGui = true;
        }

        public ResponderUi(IAlive alive, IVisibilityFlags flags, string suggestedName, Func<ConsoleWindow, SuperScreen> fnSpecialTab = null) : base(alive)
        {
            _name = suggestedName;
            _flags = flags;
            _fnSpecialTab = fnSpecialTab;
        }

        protected override ConsoleWindow BuildInterface(string suggestedName = "")
        {
            ConsoleWindow consoleWindow = NewWindow(0, _name, new ScaledRectangle(20f, 20f, 600f, 760f));
            consoleWindow.DisplayTextPrompt = false;
            List<SuperScreen> list = new List<SuperScreen>();
            // Tab order follows list order: responding modules first, then control modules, then
            // the special tab.
            foreach (NamedItem<IRespondingModule> item in RespondingModule)
            {
                list.Add(new RespondingModuleTab(consoleWindow, _flags, item.Item, item.Name));
            }

            foreach (NamedItem<AdvStimuliiModule> myControlModule in ControlModule)
            {
                list.Add(new ControlUiTab(consoleWindow, myControlModule.Item, myControlModule.Name, null));
            }

            // Either a missing factory or a null result leaves the window without an extra tab.
            SuperScreen superScreen = _fnSpecialTab?.Invoke(consoleWindow);
            if (superScreen != null)
            {
                list.Add(superScreen);
            }

            consoleWindow.SetMultipleTabs(list.ToArray());
            return consoleWindow;
        }

        public override void LateUpdateWhenActive()
        {
            base.LateUpdateWhenActive();
            // Runs on every late update while the window is active, after the base update.
            if (fnOptional != null)
            {
                fnOptional(this);
            }
        }
    }
}
