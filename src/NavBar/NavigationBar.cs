/*
 * Draws a compass strip across the top of the screen, placing each label by its yaw offset from
 * the camera. It draws the four cardinal points and any caller-supplied objects, each with its own
 * text and colour.
 */
using System;
using System.Collections.Generic;
using SeltaVel.Core.Help;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace SeltaVel.Common.NavBar
{
    public class NavigationBar
    {
        private MViewAndControl Options;

        private float fOV => Options.Fov;
        private float width => Screen.width;
        private float halfWidth => width / 2f;

        public NavigationBar()
        {
            Options = ProfileManager.Instance.GetModule<MViewAndControl>();
        }

        private void Draw(float angle, string toDraw)
        {
            // Maps degrees to a screen x using the profile's field of view across the full screen
            // width. With fov 60 and width 1200, angle 0 puts the label's left edge at 600 and
            // angle 30 puts it at 0.
            GUI.Label(new Rect(halfWidth - (angle / fOV * width), 10, 40, 30), toDraw, "centredsmallnoimage");
        }

        public void DrawNavBar(Transform cam)
        {
            var yawAngle  = Angles.FixRot180To180(cam.rotation.eulerAngles.y);

            Draw(yawAngle, "N");
            Draw(yawAngle - 90, "E");
            Draw(yawAngle + 90, "W");

            // Wrapped again because subtracting 180 from an already wrapped yaw can leave the -180
            // to 180 range.
            var southBearing = Angles.FixRot180To180(yawAngle - 180);

            Draw(southBearing, "S");
        }

        public void DrawObjects<T>(Transform cam, List<T> objects, Func<T, Vector3> getPosition, Func<T, string> getString,
            Func<T, Color> getColor)
        {
            var yawAngle  = Angles.FixRot180To180(cam.rotation.eulerAngles.y);

            foreach (var t in objects)
            {
                var str = getString(t);
                var color = getColor(t);

                // The object's bearing is the yaw (z) of the direction from the camera to the
                // object. Its difference from the camera yaw, wrapped again, is the offset that
                // Draw expects.
                var objContactAngle = yawAngle - Angles.GetRollPitchYaw((getPosition(t) - cam.position).normalized, Quaternion.identity).z;
                objContactAngle = Angles.FixRot180To180(objContactAngle);

                GUI.color = color;

                Draw(objContactAngle, str);
            }

            // Restores the default tint, since each object set GUI.color for its own label.
            GUI.color = Color.white;
        }
    }
}
