/*
 * Turns per-tick control requests for a construct into calls on its responding modules. Requests
 * are collected in a ControlSet: Current on a server or in single player, and a client-side set on
 * a client. Each fixed update copies the module list under a lock, applies the three persistent
 * drives, sends every non-zero input through a table of handlers indexed by ControlType, applies
 * custom tags, clears the inputs and then runs the modules. Last keeps the tick's inputs so
 * Serialize can send only changed values, and Deserialise writes received values back into
 * Current.
 */
using System;
using System.Linq;
using SeltaVel.Common.Blockclasses.Bases;
using SeltaVel.Common.Controls.Thrusters;
using SeltaVel.Common.Modules;
using SeltaVel.Core;
using SeltaVel.Core.Constants;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Types;
using SeltaVel.Core.Widgets;
using SeltaVel.Modding;
using Constructs.Modules.Main.Controls;
using UnityEngine;


namespace SeltaVel.Common.Controls.ConstructModules
{
    /// <summary>
    /// Subclasses must supply JetBalancing, which is read whenever AutomaticBalancing is on and a
    /// translation or rotation input is non-zero.
    /// </summary>
    public abstract class ConstructableControlBase <TConstruct, TBlock, TBlockPart> : AbstractMainConstructModule <TConstruct, TBlock, TBlockPart>,
        IControl, IControlRestricted
        where TConstruct : IConstruct
        where TBlock : class, IBlock
        where TBlockPart : class, IBlockPart
    {
        /// <summary>
        /// Handler table built in the constructor. Slot i handles the input at index i of the
        /// ControlSet input array, and RunFixedUpdate casts i to ControlType when it logs, so the
        /// order here must match ControlType's order. Internal clean-up sets it to null.
        /// </summary>
        private Action<float, System.Collections.Generic.List<RespondingModule>>[] _functions;

        /// <summary>
        /// Adds or removes modules as blocks join or leave the construct; a change that is neither
        /// available nor lost leaves the list as it is. Nothing happens while the module is
        /// inactive, so modules reported during that time are never added.
        /// </summary>
        public void AddRemove(IBlockStateChange change, params RespondingModule[] things)
        {
            if (!Active)
                return;
            // RespondingModules is read under the same lock in RunFixedUpdate, so changes made
            // here cannot interleave with its copy step.
            lock (LOCK_RESP)
            {
                foreach (var item in things)
                {
                    if (change.IsAvailableToConstruct)
                        RespondingModules.Add(item);

                    else if (change.IsLostToConstructOrConstructLost)
                        RespondingModules.Remove(item);
                }
            }
        }


        /// <summary>
        /// Only the Internal phase does anything: it drops the handler table and the module list.
        /// After that RunFixedUpdate must not be called, since it reads _functions.Length.
        /// </summary>
        protected override void CleanUp(CleanUpPhase phase)
        {
            if(phase == CleanUpPhase.Internal)
            { 
                for (var i = 0; i < _functions.Length; i++)
                {
                    _functions[i] = null;
                }
                _functions = null;
                RespondingModules.Clear();
            }   
        }


        protected abstract IJetBalancingRestricted JetBalancing { get; set; }

        /// <summary>
        /// The main control state. Its drives and inputs reach the modules, and Deserialise writes
        /// into it.
        /// </summary>
        public global::Constructs.Modules.Main.Controls.ControlSet Current { get; }=new global::Constructs.Modules.Main.Controls.ControlSet();
        /// <summary>
        /// Takes input requests in place of Current on a network client, so local requests stay
        /// apart from the inputs written by Deserialise and are combined with them each tick.
        /// </summary>
        private readonly global::Constructs.Modules.Main.Controls.ControlSet _currentClientSide = new global::Constructs.Modules.Main.Controls.ControlSet();
        /// <summary>
        /// Snapshot of this tick's inputs and drives, taken before the inputs are reset; Serialize
        /// reads its inputs.
        /// </summary>
        public global::Constructs.Modules.Main.Controls.ControlSet Last { get; } = new global::Constructs.Modules.Main.Controls.ControlSet();
        /// <summary>
        /// Values last written out by Serialize; each entry is compared with the current value to
        /// decide whether it must be sent again.
        /// </summary>
        private readonly global::Constructs.Modules.Main.Controls.ControlSet _syncronised = new global::Constructs.Modules.Main.Controls.ControlSet();

        private readonly object LOCK_RESP = new object();
        public System.Collections.Generic.List<RespondingModule> RespondingModules { get; } = new System.Collections.Generic.List<RespondingModule>();
        /// <summary>
        /// When true, translation and rotation handlers first let the matching JetBalancing entry
        /// recalculate and apply, if that entry is turned on.
        /// </summary>
        public bool AutomaticBalancing = false;


       /// <summary>
       /// MainSpeed, Secondary and Tertiary read and write the three drives of Current directly, on
       /// clients as well.
       /// </summary>
       public float MainSpeed
        {
            get { return Current.MainSpeed; }
            set { Current.MainSpeed = value; }
        }

        public float Secondary
        {
            get { return Current.Secondary; }
            set { Current.Secondary = value; }
        }

        public float Tertiary
        {
            get { return Current.Tertiary; }
            set { Current.Tertiary = value; }
        }

        /// <summary>
        /// Stamped by PlayerControllingNow and read by IsPlayerOverridingControls.
        /// </summary>
        private SeltaVel.Core.Widgets.GameTime playerLastControlTime { get; } = new GameTime();


        public ConstructableControlBase(TConstruct construct) : base(construct)
        {
            // 26 handlers: six translations, six rotations, an increase and a decrease for each of
            // the three drives, a direct set for each drive, and then the five generic axes A to
            // E.
            _functions = new Action<float, System.Collections.Generic.List<RespondingModule>>[]
            {
                TranslateForwards, TranslateBackwards, TranslateRight, TranslateLeft, TranslateUp, TranslateDown,
                SpinRight, SpinLeft, Elevate, Dive, RightRoll, LeftRoll, MainIncrease, MainDecrease, SecondaryIncrease,
                SecondaryDecrease, TertiaryIncrease, TertiaryDecrease, MainRun, SecondaryRun, TertiaryRun,
                A, B, C, D, E
            };
        }

        /// <summary>
        /// All twelve translation and rotation handlers follow this pattern: a zero input does
        /// nothing, then optional balancing runs, then every module is asked to run in the
        /// handler's orientation with the raw input value.
        /// </summary>
        private void TranslateForwards(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                // Balancing is recalculated only when both the global flag and this direction's
                // entry are on.
                if (JetBalancing.BalancedForwards.TurnedOn)
                {
                    JetBalancing.BalancedForwards.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.forwards);
            }
        }

        private void TranslateBackwards(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedBackwards.TurnedOn)
                {
                    JetBalancing.BalancedBackwards.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.backwards);
            }
        }

        private void TranslateRight(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedSideStepRight.TurnedOn)
                {
                    JetBalancing.BalancedSideStepRight.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.right);
            }
        }

        private void TranslateLeft(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedSideStepLeft.TurnedOn)
                {
                    JetBalancing.BalancedSideStepLeft.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.left);
            }
        }

        private void TranslateUp(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedUpwards.TurnedOn)
                {
                    JetBalancing.BalancedUpwards.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.up);
            }
        }

        private void TranslateDown(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedDownwards.TurnedOn)
                {
                    JetBalancing.BalancedDownwards.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.down);
            }
        }

        /// <summary>
        /// In the handler table SpinRight comes before SpinLeft, so their slots follow that order
        /// rather than the order in which these methods are defined.
        /// </summary>
        private void SpinLeft(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedYawLeft.TurnedOn)
                {
                    JetBalancing.BalancedYawLeft.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.leftyaw);
            }
        }

        private void SpinRight(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedYawRight.TurnedOn)
                {
                    JetBalancing.BalancedYawRight.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.rightyaw);
            }
        }

        private void Elevate(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedNoseUp.TurnedOn)
                {
                    JetBalancing.BalancedNoseUp.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.noseup);
            }
        }

        private void Dive(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedNoseDown.TurnedOn)
                {
                    JetBalancing.BalancedNoseDown.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.nosedown);
            }
        }

        private void RightRoll(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedRollRight.TurnedOn)
                {
                    JetBalancing.BalancedRollRight.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.rightroll);
            }
        }

        private void LeftRoll(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            if (f == 0) return;
            if (AutomaticBalancing)
            {
                if (JetBalancing.BalancedRollLeft.TurnedOn)
                {
                    JetBalancing.BalancedRollLeft.RecalculateIfNecessaryAndApply(false);
                }
            }
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.leftroll);
            }
        }

        /// <summary>
        /// Ramps the drive by the input times the fixed time step. With f = 1 and a step of 0.02,
        /// each tick adds 0.02, so holding the input for 50 ticks raises the drive by 1. The
        /// decrease handlers subtract the same amount.
        /// </summary>
        private void MainIncrease(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.AddToDrive(Drive.Main,GameTimer.Instance.FixedDeltaTimeCache*f);
        }

        private void MainDecrease(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.AddToDrive(Drive.Main, -GameTimer.Instance.FixedDeltaTimeCache * f);

        }

        private void SecondaryIncrease(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.AddToDrive(Drive.Secondary, GameTimer.Instance.FixedDeltaTimeCache * f);
        }

        private void SecondaryDecrease(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.AddToDrive(Drive.Secondary, -GameTimer.Instance.FixedDeltaTimeCache * f);
        }

        private void TertiaryIncrease(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.AddToDrive(Drive.Tertiary, GameTimer.Instance.FixedDeltaTimeCache * f);
        }

        private void TertiaryDecrease(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.AddToDrive(Drive.Tertiary, -GameTimer.Instance.FixedDeltaTimeCache * f);
        }

        /// <summary>
        /// The run handlers set the drive to the input value outright instead of ramping it.
        /// </summary>
        private void MainRun(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.SetDrive(Drive.Main, f);
        }

        private void SecondaryRun(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.SetDrive(Drive.Secondary,f);
        }

        private void TertiaryRun(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            Current.SetDrive(Drive.Tertiary, f);
        }

        /// <summary>
        /// The generic axes A to E skip balancing and the zero check; RunFixedUpdate already calls
        /// handlers only for non-zero inputs.
        /// </summary>
        private void A(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.a);
            }
        }

        private void B(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.b);
            }
        }

        private void C(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.c);
            }
        }

        private void D(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.d);
            }
        }

        private void E(float f, System.Collections.Generic.List<RespondingModule> modules)
        {
            foreach (var module in modules)
            {
                module.RunInOrientation(f, OrientationsAndAxes.e);
            }
        }

    

        /// <summary>
        /// On a client the request goes to the client-side set, so it cannot overwrite inputs that
        /// Deserialise writes into Current; otherwise it goes straight into Current. SetRequest
        /// splits the same way.
        /// </summary>
        public void MakeRequest( ControlType type, float val = 1)
        {
            if (Net.NetworkType != NetworkType.Client)
                Current.MakeRequest(type, val);
            else
                _currentClientSide.MakeRequest(type, val);
        }

        public void SetRequest(ControlType type, float val = 1)
        {
            if (Net.NetworkType != NetworkType.Client)
                Current.SetRequest(type, val);
            else
                _currentClientSide.SetRequest(type, val);
        }


        /// <summary>
        /// The drive accessors always act on Current, whatever the network role.
        /// </summary>
        public float GetDrive(Drive drive)
        {
            return Current.GetDrive(drive);
        }

        public void SetDrive(Drive drive, float driveValue)
        {
            Current.SetDrive(drive, driveValue);
        }

        public void StopDrive(Drive drive)
        {
            Current.StopDrive(drive);
        }

        public void AddToDrive(Drive drive, float change)
        {
            Current.AddToDrive(drive, change);
        }

        /// <summary>
        /// Reused every tick, so no new list is allocated. It holds the snapshot of
        /// RespondingModules that the whole update iterates.
        /// </summary>
        private readonly System.Collections.Generic.List<RespondingModule> _modulesCopy = new System.Collections.Generic.List<RespondingModule>();

        /// <summary>
        /// Order matters in each step. Drives run first, then inputs, then custom tags, then inputs
        /// are reset, then modules store their last drive and finally run.
        /// </summary>
        public void RunFixedUpdate(ISectorTimeStep dt)
        {
            // The module list is copied under LOCK_RESP, so AddRemove can change it while this
            // update works on the copy. Modules added mid-tick are picked up on the next tick.
            _modulesCopy.Clear();
            float[] _lastInputs;
            lock (LOCK_RESP)
            {
                foreach (var item in RespondingModules)
                {
                    _modulesCopy.Add(item);
                }
            }
            // Drives are not reset here the way inputs are, so each non-zero drive is applied
            // every tick until it is changed or set to zero.
            if (MainSpeed != 0)
            {
                foreach (var item in _modulesCopy)
                {
                    item.RunInOrientation(MainSpeed, OrientationsAndAxes.primary);
                }
            }
            if (Secondary != 0)
            {
                foreach (var item in _modulesCopy)
                {
                    item.RunInOrientation(Secondary, OrientationsAndAxes.secondary);
                }
            }
            if (Tertiary != 0)
            {
                foreach (var item in _modulesCopy)
                {
                    item.RunInOrientation(Tertiary, OrientationsAndAxes.tertiary);
                }
            }


            _lastInputs = Current.GetInputs();

            // Last is filled before the client merge below, so it holds Current's inputs, not the
            // merged ones.
            Last.SetInputs(_lastInputs);
            Last.SetDrives(Current.GetDrives());

            if (Net.NetworkType == NetworkType.Client)
            {
                // On a client the local requests are combined with Current's inputs through
                // MaxOfInputs, and the handlers read the result held by the client-side set.
                _currentClientSide.MaxOfInputs(_lastInputs);
                _lastInputs = _currentClientSide.GetInputs();
            }
            

            ////
            /// This is the regular controls
            /// 
            for (int i=0; i< _functions.Length; ++i)
            {
                // Index i matches the handler slot, so the input array must hold at least as many
                // entries as the table has handlers.
                var f = _lastInputs[i];
                // A NaN input is logged once per run and skipped, so it never reaches a module.
                if (float.IsNaN(f))
                {
                    AdvLogger.LogError("Input was NaN for ControlType." + (ControlType)i + ". Ignoring request.", LogOptions.OnlyWriteOncePerRun);
                    continue;
                }
                if (f != 0)
                {
                    _functions[i].Invoke(f, _modulesCopy);
                }
            }

            // The custom tags are copied to a list first, and then each tag's value is sent to
            // every module.
            var cros = Current.GetCustomTags().ToList();

            for (int i = 0; i < cros.Count; i++)
            {
                var tag = cros[i].Key;
                var value = cros[i].Value;
                foreach (var item in _modulesCopy)
                {
                    item.RunToTag(value, tag);
                }
            }

            // Inputs are reset on the same set that received requests this tick, so each request
            // lasts for one update unless it is made again.
            if (Net.NetworkType != NetworkType.Client)
                Current.ResetInputs();
            else
                _currentClientSide.ResetInputs();




            // Every module records its last drive before any module runs, because the two loops
            // are kept separate.
            foreach (var item in _modulesCopy)
            {
                item.SetLastDrive();
            }
            foreach (var item in _modulesCopy)
            {
                item.RunIfApplicable(dt);
            }
        }

        /// <summary>
        /// Sets the three drives to zero through the properties, so Current changes even on a
        /// client.
        /// </summary>
        public void SetDrivesToZero()
        {
            MainSpeed = 0;
            Secondary = 0;
            Tertiary = 0;
        }

        public void PlayerControllingNow()
        {
            playerLastControlTime.Now();
        }

        /// <summary>
        /// True while GameTime.Since reports less than 1 since the last PlayerControllingNow call.
        /// </summary>
        public bool IsPlayerOverridingControls()
        {
            return playerLastControlTime.Since < 1f;
        }

        /// <summary>
        /// Custom tag requests always go into Current, on clients as well, and RunFixedUpdate
        /// applies them to the modules.
        /// </summary>
        public void MakeRequestToCustomTag(string tag, float f = 1f)
        {
            Current.AddToCustomTag(tag, f);
        }
        ////
        /// Networking
        /// 
        public float[] Serialize()
        {
            // An input from Last or a drive from Current is sent only when it differs by more than
            // 0.01 from the value held in _syncronised. The sent inputs are then written back, so
            // they are not sent again.
            float[] clientInputs = _syncronised.GetInputs();
            float[] clientDrives = _syncronised.GetDrives();
            var arr = SerialiseInputsForNetwork.Serialize(Last.GetInputs(), ref clientInputs, Current.GetDrives(), ref clientDrives);
            _syncronised.SetInputs(clientInputs);
            return arr;
        }


        /// <summary>
        /// Decodes a packet from Serialize into the arrays returned by Current's GetInputs and
        /// GetDrives. Entries not named in the packet keep their values, and the inputs are stored
        /// back with SetInputs.
        /// </summary>
        public void Deserialise(float[] I)
        {
            float[] res = Current.GetInputs();
            float[] drive = Current.GetDrives();
            SerialiseInputsForNetwork.Deserialise(I, ref res, ref drive);
            Current.SetInputs(res);
        }
    }
}
