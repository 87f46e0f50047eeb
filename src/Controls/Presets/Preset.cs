/*
 * Configures how a RespondingModule answers the craft's control axes. Each preset picks which
 * scale to set, and its sign, from the module's orientation on the construct. The roll, yaw and
 * pitch presets also look at which side of the main hull's centre of mass the module sits on. The
 * latch-driven presets write a scale only when doIt.DoIt is true, and they pass the current and
 * intended value to doIt.IsDone whether or not they wrote it. Presets without a latch always reset
 * the module first while keeping its PowerScale. The Adv variants run a base preset first and then
 * set the matching response types to Instant; the tank track also adds a yaw scale.
 */
using SeltaVel.Core.Widgets;
using UnityEngine;

namespace SeltaVel.Common.Controls.Presets
{
    public static class Preset
    {
        /// <summary>
        /// Dead zone for the centre-of-mass tests. A module whose offset along the tested axis is
        /// within 0.05 either side keeps its scale untouched, and IsDone is not called for it.
        /// </summary>
        private static readonly float _epsilon = 0.05f;

        //Presets for Respodning Modules
        //Rolling Presets

        //Used for things like Rolling Wheels/Balls that generate rolling torque, instant
        //the strength parameter controls response strength, use negative for reverse response but it generally won't make sense for a rolling thruster
        public static void SetAsRollingThruster(this RespondingModule obj, DoneLatch doIt, float strength = 1f)
        {
            // The reset happens only when both ResetDefaults and CheckFlagDontDoAnything are true.
            // It runs before the orientation checks, so the preset writes onto default values.
            if (doIt.ResetDefaults)
            {
                if (doIt.CheckFlagDontDoAnything)
                    obj.ResetButLeavePowerScale();
            }

            // An upward-facing module to the right of the centre of mass (x above 0.05) gets a
            // negative roll, and one to the left gets a positive roll. A downward-facing module
            // takes the opposite signs. With strength 1 and x of 2, an upward module ends with
            // RollScale -1. Other orientations set nothing.
            if (obj.OrientationWithRespectToConstruct == Orientations.Up)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().x;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.RollScale.Us = -strength;
                    doIt.IsDone(obj.RollScale.Us, -strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.RollScale.Us = strength;
                    doIt.IsDone(obj.RollScale.Us, strength);
                }
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Down)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().x;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.RollScale.Us = strength;
                    doIt.IsDone(obj.RollScale.Us, strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.RollScale.Us = -strength;
                    doIt.IsDone(obj.RollScale.Us, -strength);
                }
            }
        }

        public static DoneLatch AdvSetAsRollingThruster(this AdvRespondingModule obj, DoneLatch doIt)
        {
            // Always uses the default strength of 1, because no strength is passed through.
            obj.SetAsRollingThruster(doIt);

            // The response type is changed only when the latch reports BothDoableAndToBeDone. The
            // same latch is returned to the caller.
            if (doIt.BothDoableAndToBeDone)
            {
                obj.RollResponseType.Us = ResponseType.Instant;
            }

            return doIt;
        }

        //This is used for things that produce a pure roll
        public static bool SetAsRollOrRollReverse(this RespondingModule obj, bool rollReverse = false)
        {
            // All previous axis settings are cleared first, so RollScale is the only non-default
            // setting left besides the kept PowerScale.
            obj.ResetButLeavePowerScale();
            //assert inversions
            if (!rollReverse)
            {
                // Downward-facing modules are inverted. Without reversal they get -1 and every
                // other orientation gets 1; rollReverse swaps both signs.
                if (obj.OrientationWithRespectToConstruct == Orientations.Down)
                {
                    obj.RollScale.Us = -1;
                }
                else
                {
                    obj.RollScale.Us = 1;
                }
            }
            else
            {
                if (obj.OrientationWithRespectToConstruct == Orientations.Down)
                {
                    obj.RollScale.Us = 1;
                }
                else
                {
                    obj.RollScale.Us = -1;
                }
            }

            return true;
        }

        public static bool AdvSetAsRollOrRollReverse(this AdvRespondingModule obj, bool rollReverse = false)
        {
            obj.SetAsRollOrRollReverse(rollReverse);
            // Set unconditionally, because the base preset always returns true.
            obj.RollResponseType.Us = ResponseType.Instant;
            return true;
        }


        public static void ResetButLeavePowerScale(this RespondingModule obj)
        {
            // The power scale must be read before ResetToDefault, which would otherwise overwrite
            // it.
            var powerscaletemp = obj.PowerScale.Us;
            obj.ResetToDefault();
            obj.PowerScale.Us = powerscaletemp;
        }

        //Thruster presets
        public static bool SetAsThrusterOrThrusterReverse(this RespondingModule obj, bool thrustReverse = false)
        {
            obj.ResetButLeavePowerScale();

            //assert inversions
            if ((!thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Left) || (thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Right))
            {
                // Reversal makes a module behave like one facing the opposite way. Left, or Right
                // with thrustReverse, gives YawScale -1. Right, or Left reversed, gives 1. Up, or
                // Down reversed, gives PitchScale 1. Down, or Up reversed, gives -1.
                obj.YawScale.Us = -1;
            }
            else if ((!thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Right) || (thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Left))
            {
                obj.YawScale.Us = 1;
            }
            else if ((!thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Up) || (thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Down))
            {
                obj.PitchScale.Us = 1;
            }
            else if ((!thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Down) || (thrustReverse && obj.OrientationWithRespectToConstruct == Orientations.Up))
            {
                obj.PitchScale.Us = -1;
            }
            else
            {
                // Forwards and Backwards end up here. The module has already been reset, so it
                // stays at defaults with its PowerScale, and false is returned.
                return false;
            }

            return true;
        }

        public static bool AdvSetAsThrusterOrThrusterReverse(this AdvRespondingModule obj, bool thrustReverse = false)
        {
            var success = obj.SetAsThrusterOrThrusterReverse(thrustReverse);
            if (success)
            {
                // The response type set matches the axis the base preset wrote: yaw for
                // side-facing modules and pitch for up- or down-facing ones.
                if (obj.OrientationWithRespectToConstruct == Orientations.Left ||
                    obj.OrientationWithRespectToConstruct == Orientations.Right)
                {
                    obj.YawResponseType.Us = ResponseType.Instant;
                }
                else if (obj.OrientationWithRespectToConstruct == Orientations.Up ||
                    obj.OrientationWithRespectToConstruct == Orientations.Down)
                {
                    obj.PitchResponseType.Us = ResponseType.Instant;
                }
            }
            return success;
        }

        //Main thruster presets
        public static bool SetAsMainThruster(this RespondingModule obj)
        {
            obj.ResetButLeavePowerScale();

            // Only Backwards inverts. Every other orientation, including sideways ones, gets 1 on
            // both the main and forward axes.
            obj.MainScale.Us = (obj.OrientationWithRespectToConstruct == Orientations.Backwards ? -1 : 1);
            obj.ForwardScale.Us = (obj.OrientationWithRespectToConstruct == Orientations.Backwards ? -1 : 1);

            return true;
        }

        public static bool AdvSetAsMainThruster(this AdvRespondingModule obj)
        {
            var success = obj.SetAsMainThruster();
            if (success)
            {
                obj.MainResponseType.Us = ResponseType.Instant;
                obj.ForwardResponseType.Us = ResponseType.Instant;
            }
            return success;
        }

        //Turning Presets
        public static void SetAsTurningThruster(this RespondingModule obj, DoneLatch doIt, float strength = 1f)
        {
            // Uses the same conditional reset as the other latch-driven presets.
            if (doIt.ResetDefaults)
            {
                if (doIt.CheckFlagDontDoAnything)
                    obj.ResetButLeavePowerScale();
            }

            // Side-facing modules are split by their z offset, with the 0.05 dead zone. A
            // Right-facing module at z 1 gets YawScale equal to strength, and a Left-facing one at
            // the same z gets minus strength. Up and Down modules are not changed.
            if (obj.OrientationWithRespectToConstruct == Orientations.Right)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().z;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = strength;
                    doIt.IsDone(obj.YawScale.Us, strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = -strength;
                    doIt.IsDone(obj.YawScale.Us, -strength);
                }
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Left)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().z;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = -strength;
                    doIt.IsDone(obj.YawScale.Us, -strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = strength;
                    doIt.IsDone(obj.YawScale.Us, strength);
                }
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Forwards)
            {
                // Forwards and Backwards test x instead of z. A Forwards module at positive x
                // takes minus strength, and a Backwards module takes the reverse.
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().x;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = -strength;
                    doIt.IsDone(obj.YawScale.Us, -strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = strength;
                    doIt.IsDone(obj.YawScale.Us, strength);
                }
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Backwards)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().x;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = strength;
                    doIt.IsDone(obj.YawScale.Us, strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.YawScale.Us = -strength;
                    doIt.IsDone(obj.YawScale.Us, -strength);
                }
            }
        }

        public static DoneLatch AdvSetAsTurningThruster(this AdvRespondingModule obj, DoneLatch doIt, float strength = 1f)
        {
            obj.SetAsTurningThruster(doIt, strength);

            if (doIt.BothDoableAndToBeDone)
            {
                obj.YawResponseType.Us = ResponseType.Instant;
            }

            return doIt;
        }

        //Pitch Presets
        public static void SetAsPitchingThruster(this RespondingModule obj, DoneLatch doIt, float strength = 1f)
        {
            if (doIt.ResetDefaults)
            {
                if (doIt.CheckFlagDontDoAnything)
                    obj.ResetButLeavePowerScale();
            }

            // Only Up and Down orientations are handled, and both are split on z. An upward module
            // at z above 0.05 gets PitchScale equal to strength, while a downward module gets its
            // negative.
            if (obj.OrientationWithRespectToConstruct == Orientations.Up)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().z;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.PitchScale.Us = strength;
                    doIt.IsDone(obj.PitchScale.Us, strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.PitchScale.Us = -strength;
                    doIt.IsDone(obj.PitchScale.Us, -strength);
                }
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Down)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull().z;
                if (v > _epsilon)
                {
                    if (doIt.DoIt) obj.PitchScale.Us = -strength;
                    doIt.IsDone(obj.PitchScale.Us, -strength);
                }
                else if (v < -_epsilon)
                {
                    if (doIt.DoIt) obj.PitchScale.Us = strength;
                    doIt.IsDone(obj.PitchScale.Us, strength);
                }
            }
        }

        public static DoneLatch AdvSetAsPitchingThruster(this AdvRespondingModule obj, DoneLatch doIt)
        {
            obj.SetAsPitchingThruster(doIt);

            if (doIt.BothDoableAndToBeDone)
            {
                obj.PitchResponseType.Us = ResponseType.Instant;
            }

            return doIt;
        }

        //Intended for jets, rockets and pushing thrusters 
        //These presets set the indicated axis, if it fails (orientation along a non-valid axis) no response is created and the function returns false
        public static bool SetAsPushingThruster(this RespondingModule obj, DoneLatch doIt, float strength = 1)
        {
            if (doIt.ResetDefaults)
            {
                if (doIt.CheckFlagDontDoAnything)
                    obj.ResetButLeavePowerScale();
            }

            //assert inversions
            if (obj.OrientationWithRespectToConstruct == Orientations.Up)
            {
                // Each orientation writes one axis, signed by which way along it the module faces.
                // The returned bool shows only whether the orientation was one of these six, not
                // whether DoIt allowed the write.
                if (doIt.DoIt) obj.UpScale.Us = strength;
                doIt.IsDone(obj.UpScale.Us, strength);
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Down)
            {
                if (doIt.DoIt) obj.UpScale.Us = -strength;
                doIt.IsDone(obj.UpScale.Us, -strength);
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Right)
            {
                if (doIt.DoIt) obj.RightScale.Us = strength;
                doIt.IsDone(obj.RightScale.Us, strength);
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Left)
            {
                if (doIt.DoIt) obj.RightScale.Us = -strength;
                doIt.IsDone(obj.RightScale.Us, -strength);
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Forwards)
            {
                // Forward-facing modules drive both the forward and main axes, so IsDone is called
                // twice for them.
                if (doIt.DoIt) obj.ForwardScale.Us = strength;
                if (doIt.DoIt) obj.MainScale.Us = strength;
                doIt.IsDone(obj.ForwardScale.Us, strength);
                doIt.IsDone(obj.MainScale.Us, strength);
            }
            else if (obj.OrientationWithRespectToConstruct == Orientations.Backwards)
            {
                if (doIt.DoIt) obj.ForwardScale.Us = -strength;
                if (doIt.DoIt) obj.MainScale.Us = -strength;
                doIt.IsDone(obj.ForwardScale.Us, -strength);
                doIt.IsDone(obj.MainScale.Us, -strength);
            }
            else
            {
                // The conditional reset above may already have run before this false return.
                return false;
            }

            return true;
        }

        public static DoneLatch AdvSetAsPushingThruster(this AdvRespondingModule obj, DoneLatch doIt)
        {
            // The bool result of the base preset is ignored. For an orientation outside the six
            // handled ones, no response type is set below.
            obj.SetAsPushingThruster(doIt);

            if (doIt.BothDoableAndToBeDone)
            {
                //assert inversions
                if (obj.OrientationWithRespectToConstruct == Orientations.Up)
                {
                    // Up and Down share UpResponseType, and Left and Right share
                    // RightResponseType. This matches how the base preset maps each pair onto one
                    // signed axis.
                    obj.UpResponseType.Us = ResponseType.Instant;
                }
                else if (obj.OrientationWithRespectToConstruct == Orientations.Down)
                {
                    obj.UpResponseType.Us = ResponseType.Instant;
                }
                else if (obj.OrientationWithRespectToConstruct == Orientations.Right)
                {
                    obj.RightResponseType.Us = ResponseType.Instant;
                }
                else if (obj.OrientationWithRespectToConstruct == Orientations.Left)
                {
                    obj.RightResponseType.Us = ResponseType.Instant;
                }
                else if (obj.OrientationWithRespectToConstruct == Orientations.Forwards)
                {
                    obj.ForwardResponseType.Us = ResponseType.Instant;
                    obj.MainResponseType.Us = ResponseType.Instant;
                }
                else if (obj.OrientationWithRespectToConstruct == Orientations.Backwards)
                {
                    obj.ForwardResponseType.Us = ResponseType.Instant;
                    obj.MainResponseType.Us = ResponseType.Instant;
                }
            }

            return doIt;
        }

        public static DoneLatch AdvSetAsTankTrack(this AdvRespondingModule obj, DoneLatch doIt)
        {
            // Sets up the track as a pushing thruster with strength 1, including its Instant
            // response types, before adding steering.
            obj.AdvSetAsPushingThruster(doIt);

            //Extra stuff lets the track turn itself for you
            if (doIt.BothDoableAndToBeDone)
            {
                var v = obj.User.GetPositionRelativeToCentreOfMassOfMainHull();
                // The threshold here is an x offset of 1, not the 0.05 dead zone. Any case other
                // than a forward scale of 1 with x above 1 takes the else branch. A forward track
                // at x 2 gets YawScale -1, while one at x 0.5, or a backward track anywhere, gets
                // 1.
                if (obj.ForwardScale == 1 && (v.x > 1))
                {
                    if (doIt.DoIt) obj.YawScale.Us = -1;
                    doIt.IsDone(obj.YawScale.Us, -1);
                }
                else
                {
                    if (doIt.DoIt) obj.YawScale.Us = 1;
                    doIt.IsDone(obj.YawScale.Us, 1);
                }
            }

            return doIt;
        }

        //Simple rudders are extremely simple presets for the purpose of providing a module with a rudder only preset with no other controls, exists for some templates
        public static bool SetAsSimpleRudder(this RespondingModule obj)
        {
            obj.ResetButLeavePowerScale();

            // Yaw is set to -1 for every orientation; no position or facing is checked.
            obj.YawScale.Us = -1;

            return true;
        }

        public static bool AdvSetAsSimpleRudder(this AdvRespondingModule obj)
        {
            var success = obj.SetAsSimpleRudder();
            if (success)
            {
                // success is always true here, so the yaw response type is always made Instant.
                obj.YawResponseType.Us = ResponseType.Instant;
            }
            return success;
        }
    }
}
