/*
 * Packs changed control inputs and drives into one float array for the network, and unpacks it
 * again. Each value carries its own index. Inputs are encoded as positive numbers and drives as
 * negative ones, and Deserialise uses the sign to choose the target array.
 */
using System.Collections.Generic;
using SeltaVel.Common.Controls;
using UnityEngine;


namespace SeltaVel.Common.Controls.ConstructModules
{
    public static class SerialiseInputsForNetwork
    {
        public static float[] Serialize(float[] lastInputs, ref float[] syncronisedInputs, float[] drives, ref float[] syncronisedDrives)
        {
            var res = new List<float>();
            // Changes of 0.01 or less are not sent, and the synchronised array keeps its older
            // value.
            const float diff = 0.01f;

            for (int i = 0; i < lastInputs.Length; i++)
            {
                var r = lastInputs[i];
                if (Mathf.Abs(r - syncronisedInputs[i]) > diff)
                {

                    // Example: input 3 with value 0.5 becomes 1000 + 0.5 + 300 = 1300.5.
                    res.Add(1000 + r + 100 * i);
                    syncronisedInputs[i] = r;
                }
            }

            for (int i = 0; i < drives.Length; i++)
            {
                if (Mathf.Abs(drives[i] - syncronisedDrives[i]) > diff)
                {
                    res.Add(-(drives[i] + 1000 + i * 100)); //adding 1000 seems to yield neater results apparently. The number must be negative.
                    syncronisedDrives[i] = drives[i];
                }
            }


            return res.ToArray();
        }


        public static void Deserialise(float[] I, ref float[] inputs, ref float[] drives)
        {
            var length = I.Length;

            var offset = 0;

            offset = 0;

            for (; offset < length; ++offset)
            {
                var r = I[offset];
                if (r >= 0) //writing inputs
                {

                    r -= 1000;
                    // Decoding 1300.5 gives r = 300.5, index = round(3.005) = 3, and value = 0.5.
                    // A value must stay below 50 in size, or the rounding lands on the wrong
                    // index.
                    var index = Mathf.RoundToInt(r / 100);
                    // Entries whose index falls outside the target array are ignored.
                    if (index < 0 || index >= inputs.Length)
                        continue;
                    r -= index * 100;
                    inputs[index] = r;
                }
                else if (r < 0) //writing drives
                {
                    r = -r;
                    r -= 1000;
                    var index = Mathf.RoundToInt(r / 100);
                    if (index < 0 || index >= drives.Length)
                        continue;
                    r -= index * 100;
                    drives[index] = r;
                }
            }
        }
    }
}
