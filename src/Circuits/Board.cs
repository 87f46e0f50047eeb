/*
 * Holds a board's components, keeps quick-lookup sets of them, and evaluates them in dependency
 * order. Components enter and leave through NewPackage, RemovePackage and Load on the base package
 * manager. Those methods keep the Components and Inputs sets matching Packages and cut or restore
 * wiring as they go. The Connect methods wire outputs to inputs, playing a failure sound when both
 * ends belong to one component. Run clears every component's Triggered and BeingTriggered flags,
 * then walks the components with an explicit stack so each upstream source runs before the
 * components waiting on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.Circuits.ComponentTypes.Inputs;
using SeltaVel.Core;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Serialisation;
using SeltaVel.Core.Serialisation.AsDouble;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.UiSounds;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;

namespace SeltaVel.Common.Circuits
{
    public class Board : PackageManager<Component>, IBoard
    {
        /// <summary>
        /// Registered with id 999 like the other scraped attributes, with a default value of 1.
        /// </summary>
        [LocalVariableScraped(999u, "###Breadboards_Board.Attribute_Unused", "Unused", "")]

        public Var<float> Unused { get; set; } = new Var<float>(1f);

        [LocalVariableScraped(1000u, "###Breadboards_Board.Attribute_GridEnabled", "Grid enabled",
            "Enable or disable the grid in the circuit editor")]
        public VarBool GridEnabled { get; set; } = new VarBool(true);

        /// <summary>
        /// Stored clamped to 10–500 with a default of 50; the slider attribute declares the same 10
        /// to 500 range with step 1, so the editor and the stored value agree.
        /// </summary>
        [LocalSliderScraped(1001u, "###Breadboards_Board.Attribute_GridSize", "Grid size {0}",
            "The size of the grid that the modules are snapped to", 10f, 500f, 1f)]
        public VarFloatClamp GridSize { get; set; } = new VarFloatClamp(50, 10, 500);

        /// <summary>
        /// Shared by all boards and loaded once by the static constructor before first use.
        /// </summary>
        public static ILocFile _locFile;

        /// <summary>
        /// Candidate types that MakeSystem instantiates when recreating saved components; entries
        /// whose Valid is false are skipped.
        /// </summary>
        public List<BoardTypes.ComponentType> AvailableComponentTypes = new List<BoardTypes.ComponentType>();

        /// <summary>
        /// Subset of Components holding the Input components, kept in step with Packages by
        /// NewPackage, RemovePackage and Load.
        /// </summary>
        public readonly HashSet<Input> Inputs = new HashSet<Input>();

        public readonly HashSet<Component> Components = new HashSet<Component>();

        /// <summary>
        /// Filled by the recursive _Run overload with components whose Run returned false.
        /// </summary>
        private readonly List<Component> _toRunAgain = new List<Component>();

        static Board()
        {
            _locFile = Loc.GetFile("Breadboards_Board");
        }

        public Board(uint id) : base(id)
        {
        }

        /// <summary>
        /// Registers through the base manager first; a null result is returned unchanged and
        /// tracked nowhere, otherwise the component joins Components and, if it is an Input, Inputs
        /// too.
        /// </summary>
        public override T NewPackage<T>(T system)
        {
            system = base.NewPackage(system);
            if (system != null)
            {
                Components.Add(system);
                if (system is Input)
                {
                    Inputs.Add(system as Input);
                }
            }

            return system;
        }

        /// <summary>
        /// After removal, every wire touching the component is cut: each input's upstream link is
        /// unlatched and each output releases all its downstream inputs, so remaining components
        /// hold no link to it.
        /// </summary>
        public override void RemovePackage(Component system)
        {
            base.RemovePackage(system);
            if (system != null)
            {
                Components.Remove(system);
                if (system is Input)
                {
                    Inputs.Remove(system as Input);
                }
            }

            foreach (BInput bInput in system.BInputs)
            {
                bInput.OurOutput.Unlatch();
            }

            foreach (AOutput aOutput in system.AOutputs)
            {
                aOutput.OurInputs.UnlatchAll();
            }
        }

        /// <summary>
        /// Links the two components through a's LatchToOutput; connecting a component to itself
        /// changes nothing and plays the failure sound.
        /// </summary>
        public void Connect(Component a, Component b)
        {
            if (a != b)
            {
                a.LatchToOutput(b);
            } 
            else
            {
                GUISoundManager.GetSingleton().PlayFailure();
            }
        }

        /// <summary>
        /// Evaluates the whole board once. Both flags are cleared on every package first, because
        /// _Run treats Triggered as already done and BeingTriggered as already waiting; stale flags
        /// from a previous pass would skip components. Each still untriggered component then seeds
        /// a depth-first pass driven by the stack.
        /// </summary>
        public void Run()
        {
            Packages.ForEach((Component t) => t.Triggered = false);
            Packages.ForEach((Component t) => t.BeingTriggered = false);
            Stack<Component> stack = new Stack<Component>();
            foreach (Component component in Components)
            {
                if (!component.Triggered)
                {
                    Board._Run(component, ref stack);
                    // Draining the stack runs sources before the components waiting on them,
                    // because a waiting component is pushed beneath its sources.
                    while (stack.Count > 0)
                    {
                        Board._Run(stack.Pop(), ref stack);
                    }
                }
            }
        }

        /// <summary>
        /// Wires the clicked output to an input on the selected component chosen by
        /// FindInputToLatchTo; if none is found nothing changes and no sound plays. Both sides'
        /// connection lists are flushed after latching.
        /// </summary>
        public void ConnectComponentToOutput(AOutput outputWeClicked, Component componentWeHaveSelected)
        {
            if (outputWeClicked.OurComponent != componentWeHaveSelected)
            {
                BInput bInput = componentWeHaveSelected.FindInputToLatchTo();
                if (bInput != null)
                {
                    outputWeClicked.OurInputs.LatchToThis(bInput);
                    componentWeHaveSelected.BInputs.ManualFlushChanges();
                    outputWeClicked.OurComponent.AOutputs.ManualFlushChanges();
                }
            } 
            else
            {
                GUISoundManager.GetSingleton().PlayFailure();
            }
        }

        /// <summary>
        /// Mirror of ConnectComponentToOutput, with the selected component supplying the output;
        /// the two flushes run whether or not an output was found.
        /// </summary>
        public void ConnectComponentToInput(BInput inputWeClicked, Component componentWeHaveSelected)
        {
            if (inputWeClicked.OurComponent != componentWeHaveSelected)
            {
                AOutput aOutput = componentWeHaveSelected.FindOutputToLatchTo();
                aOutput?.OurInputs.LatchToThis(inputWeClicked);
                componentWeHaveSelected.AOutputs.ManualFlushChanges();
                inputWeClicked.OurComponent.BInputs.ManualFlushChanges();
            } 
            else
            {
                GUISoundManager.GetSingleton().PlayFailure();
            }
        }

        /// <summary>
        /// Compares the owning components, so an output can never be wired to an input on its own
        /// component.
        /// </summary>
        public void ConnectInputToOutput(AOutput outputWeClicked, BInput inputWeHaveSelected)
        {
            if (outputWeClicked.OurComponent != inputWeHaveSelected.OurComponent)
            {
                outputWeClicked.ConnectTo(inputWeHaveSelected);
            }
            else
            {
                GUISoundManager.GetSingleton().PlayFailure();
            }
        }

        /// <summary>
        /// Recursive evaluation: a component whose Run returns true is marked triggered and every
        /// component fed by its outputs is visited depth-first; one returning false is queued in
        /// _toRunAgain and nothing downstream of it is visited. The Triggered check means a
        /// triggered component is never run again before the flags are reset.
        /// </summary>
        private void _Run(Component c)
        {
            if (!c.Triggered)
            {
                if (c.Run())
                {
                    c.Triggered = true;
                }
                else
                {
                    _toRunAgain.Add(c);
                }

                if (c.Triggered)
                {
                    foreach (AOutput aOutput in c.AOutputs.Us)
                    {
                        foreach (BInput bInput in aOutput.OurInputs.Them)
                        {
                            _Run(bInput.OurComponent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recreates a component from its saved type id by instantiating each valid candidate with
        /// Activator.CreateInstance, which needs a public parameterless constructor, and comparing
        /// its ComponentTypeId. The first match is returned and the other instances are discarded;
        /// null comes back when nothing matches, for example when AvailableComponentTypes is empty.
        /// </summary>
        protected override Component MakeSystem(Guid id)
        {
            foreach (BoardTypes.ComponentType componentType in from t in this.AvailableComponentTypes
                where t.Valid
                select t)
            {
                Component component = Activator.CreateInstance(componentType.Type) as Component;
                Guid componentTypeId = component.ComponentTypeId;
                if (componentTypeId == id)
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// The id stored for each component on save, matched back by MakeSystem on load.
        /// </summary>
        protected override Guid GetIdOfSystem(Component system)
        {
            return system.ComponentTypeId;
        }

        public override bool Load(SuperSaverBytesWithId s, SaveCriteria criteria, Version version = null)
        {
            // The tracking sets are cleared and rebuilt from Packages so they hold exactly what
            // was loaded; null packages are left out of Components.
            bool result = base.Load(s, criteria, version);
            Inputs.Clear();
            Inputs.UnionWith((from t in this.Packages
                where t is Input
                select t as Input).ToList<Input>());
            Components.Clear();
            Components.UnionWith((from t in this.Packages
                where t != null
                select t).ToList<Component>());
            IEnumerable<BInput> inputs = Packages.SelectMany(t => t.BInputs.Us);
            IEnumerable<AOutput> outputs = Packages.SelectMany(t => t.AOutputs.Us);
            // Restores wiring: each input holding a saved peer guid is latched to the output whose
            // OurGuid matches. Example: an input saved with guid G relinks to whichever loaded
            // output reports G; if none does, the input is unlatched and a debug warning logged.
            // Inputs with an empty guid are left as they are.
            foreach (Component component in Packages)
            {
                foreach (BInput input in component.BInputs)
                {
                    if (input.TheirGuidTemp != Guid.Empty)
                    {
                        // outputs is a lazy query, so each lookup rescans every package's outputs.
                        AOutput theirOutput = outputs.FirstOrDefault(t => t.OurGuid == input.TheirGuidTemp);
                        if (theirOutput != null)
                        {
                            input.OurOutput.LatchToThis(theirOutput);
                        }
                        else
                        {
                            input.OurOutput.Unlatch();
                            AdvLogger.LogWarning("Did not find a match - unlatching (was a component deleted?)",
                                LogOptions.Embedded | LogOptions.OnlyAtDebug);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// One stack step for Run. A component whose inputs are ready or unlatched runs and is
        /// marked triggered. Otherwise, on its first visit it is pushed back, and then each source
        /// feeding its latched inputs is pushed on top if that source is neither triggered nor
        /// waiting, so the sources pop first. Example: A feeds B and B is visited first, so B is
        /// pushed with A above it; A pops and runs, then B pops again. A waiting component that is
        /// still not ready is not pushed again, so the stack always drains, even with feedback
        /// wires.
        /// </summary>
        private static void _Run(Component component, ref Stack<Component> s)
        {
            if (component.Triggered)
            {
                return;
            }

            if (component.AllInputsReadyOrNotLatched)
            {
                component.Run();
                component.Triggered = true;
                component.BeingTriggered = false;
            }
            else
            {
                if (!component.BeingTriggered)
                {
                    s.Push(component);
                    component.BeingTriggered = true;
                    foreach (BInput bInput in component.BInputs)
                    {
                        if (bInput.OurOutput.IsLatched)
                        {
                            Component ourComponent = bInput.OurOutput.Them.OurComponent;
                            if (!ourComponent.Triggered && !ourComponent.BeingTriggered)
                            {
                                s.Push(ourComponent);
                            }
                        }
                    }
                }
            }
        }
    }
}
