/*
 * Holds one construct's control state: 26 input slots indexed by ControlType, three drives indexed
 * by Drive, and a table of named tags. Inputs accumulate unclamped through MakeRequest and are
 * clamped to -1..1 only when read through GetInputs. SetDrive, AddToDrive and AddToCustomTag clamp
 * as they write. ResetInputs clears inputs and tags but leaves drives, so drive values carry
 * across resets while requests must be made again.
 */
using System.Collections.Generic;
using SeltaVel.Common.Controls.ConstructModules;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using UnityEngine;

namespace Constructs.Modules.Main.Controls
{
    public class ControlSet
    {
        private float[] _inputs = new float[26];
        private readonly float[] _drives = new float[3];
        private readonly float[] _driveStopTimes = new float[3];


        private readonly Dictionary<string, float> _customTags;

        public ControlSet()
        {
          
            _customTags = new Dictionary<string, float>();
          
        }

        /// <summary>
        /// Returns a fresh clamped copy, whereas GetInput returns the raw sum; after two
        /// MakeRequest calls of 0.8, this array gives 1 but GetInput gives 1.6.
        /// </summary>
        public float[] GetInputs()
        {
            float[] inputs = new float[_inputs.Length];
            for (int i = 0; i < _inputs.Length; i++)
            {
                inputs[i] = _inputs[i].Clamp(-1, 1);
            }

            return inputs;
        }

        /// <summary>
        /// Hands out the live array, so writes by the caller change MainSpeed, Secondary and
        /// Tertiary directly.
        /// </summary>
        public float[] GetDrives()
        {
            return _drives;
        }

        public Dictionary<string, float> GetCustomTags()
        {
            return _customTags;
        }

        public void ResetInputs()
        {
            for (int i = 0; i < _inputs.Length; i++)
                _inputs[i] = 0;
            _customTags.Clear();
        }

        /// <summary>
        /// Copies exactly 26 values, so a shorter array throws; the values are stored without
        /// clamping.
        /// </summary>
        public void SetInputs(float[] newInputs)
        {
            for (int i = 0; i < 26; i++)
                _inputs[i] = newInputs[i];
        }

        public float MainSpeed
        {
            get => _drives[0];
            set { _drives[0] = value; }
        }

        public float Secondary
        {
            get => _drives[1];
            set => _drives[1] = value;
        }

        public float Tertiary
        {
            get => _drives[2];
            set => _drives[2] = value;
        }


        public void MakeRequest(ControlType type, float val = 1f)
        {
            if (float.IsNaN(val))
            {
                AdvLogger.LogError("Value was NaN in MakeRequest. Ignoring request.");
                return;
            }

            var current = _inputs[(int) type];
            _inputs[(int) type] = current + val;
        }


        public void SetRequest(ControlType type, float val = 1f)
        {
            if (float.IsNaN(val))
            {
                AdvLogger.LogError("Value was NaN in SetRequest. Ignoring request.");
                return;
            }

            // A requested zero is stored as float.Epsilon, so the slot holds a tiny positive value
            // rather than exactly 0.
            if (val == 0)
                val = float.Epsilon;
            _inputs[(int) type] = Clamping.Clamp(val, -1f, 1f);
        }


        public void SetDrive(Drive drive, float driveValue)
        {
            if (float.IsNaN(driveValue))
            {
                AdvLogger.LogError("driveValue was NaN in SetDrive. Ignoring request.");
                return;
            }

            _drives[(int) drive] = Mathf.Clamp(driveValue, -1, 1);
        }

        public void StopDrive(Drive drive)
        {
            SetDrive(drive, 0f);

            // Records Time.time plus 0.25 seconds for this drive in _driveStopTimes.
            _driveStopTimes[(int) drive] = Time.time + 0.25f;
        }


        public void AddToDrive(Drive drive, float change)
        {
            if (float.IsNaN(change))
            {
                AdvLogger.LogError($"change was NaN in {nameof(AddToDrive)} for {drive}. Ignoring request.");
                return;
            }

            _drives[(int) drive] = Mathf.Clamp(_drives[(int) drive] + change, -1, 1);
        }

        public float GetDrive(Drive drive)
        {
            return _drives[(int) drive];
        }

        public float GetInput(ControlType input)
        {
            return _inputs[(int) input];
        }

        public void AddToCustomTag(string tag, float f)
        {
            if (float.IsNaN(f))
            {
                AdvLogger.LogError("change was NaN in AddToCustomTag for \"" + tag + "\". Ignoring request.");
                return;
            }

            // An existing tag adds and clamps, so 0.7 plus 0.5 stores 1; a new tag stores the
            // clamped change.
            if (_customTags.TryGetValue(tag, out var val))
            {
                val += f;
                _customTags[tag] = Mathf.Clamp(val, -1f, 1f);
            }
            else
            {
                _customTags.Add(tag, Mathf.Clamp(f, -1f, 1f));
            }
        }

        /// <summary>
        /// Walks the length of newInputs, so that array must not be longer than 26; each slot keeps
        /// the result of FurthestFromZero against the incoming value.
        /// </summary>
        public void MaxOfInputs(float[] newInputs)
        {
            for (int i = 0; i < newInputs.Length; i++)
            {
                _inputs[i] = _inputs[i].FurthestFromZero(newInputs[i]);
            }
        }

        public void SetDrives(float[] drives)
        {
            for (int i = 0; i < 3; i++)
                _drives[i] = drives[i];
        }
    }
}
