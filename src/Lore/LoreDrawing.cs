/*
 * Renders a lore label in two passes. Draw lays out the text box in UI space. DrawUpdate draws the
 * world-space leader line, a marker circle at the point of interest and a short tick at the label
 * end. Both take the label's colours and fade them with its Alpha.
 */
using SeltaVel.PlayerProfiles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Core;
using SeltaVel.Core.Drawing;
using SeltaVel.Ui.Consoles.Styles;
using UnityEngine;
namespace SeltaVel.Common.Lore
{
    public class LoreDrawing
    {
        static FtdKeyMap _keyMap;

        static LoreDrawing()
        {
            // Fetched once for all instances, so the prompt can show whatever key the profile
            // binds to the lore toggle.
            _keyMap = ProfileManager.Instance.GetModule<FtdKeyMap>();

        }
        public void Draw( Lore lore, Vector3 globalPoint, Vector2 uiPoint, Vector3 labelPoint )
        {
            StylePlus style = GetStyle( lore.LabelVariation );
            GUIContent content = new GUIContent( lore.Comment );

            if (lore.IsClosest)
            {
                // Disable is tested first, so a mode carrying both flags shows the disable prompt.
                if (lore.DisablingMode.Us.HasFlag(DisableMode.Disable))
                {
                    content.text += string.Format("\n<color=red><i>Press <b>{0}</b> to disable</i></color>", _keyMap.GetKeyDef(KeyInputsFtd.LoreToggleVisibility).ToString());
            }
                else if (lore.DisablingMode.Us.HasFlag(DisableMode.Destroy))
                {
                    content.text += string.Format("\n<color=red><i>Press <b>{0}</b> to remove</i></color>", _keyMap.GetKeyDef(KeyInputsFtd.LoreToggleVisibility).ToString());
                }
            }

            Vector2 rectSize = style.Style.CalcSize( content );
            
            // Anchors the box's bottom-right corner at uiPoint: a 120 by 40 box at (500, 300)
            // spans x 380 to 500 and y 260 to 300.
            Rect rect = new Rect( uiPoint.x - rectSize.x, uiPoint.y - rectSize.y, rectSize.x, rectSize.y );

            style.BackgroundTintOnceOff = lore.LabelColor.TheColor;
            style.BackgroundTintOnceOff.a = lore.Alpha;

            style.TextTintOnceOff = lore.TextColor.TheColor;
            style.TextTintOnceOff.a = lore.Alpha;

            style.Rect( rect, content );
        }

        public void DrawUpdate( Lore lore, Vector3 labelPoint, Vector3 point )
        {
            float alpha = lore.Alpha;

            Color lineColor = lore.LineColor.TheColor;
            lineColor.a = alpha;


            VectorLines.i.Current.Line(labelPoint, point, lineColor, 2, false);


            // The circle's normal points along the camera's view direction, so it reads as a ring
            // on screen.
            VectorLines.i.Current.Circle(point, 0.25f, lineColor, Constants.Get.CamData.Rotation * Vector3.forward, 2, 5);
            VectorLines.i.Current.Line(labelPoint, labelPoint + Constants.Get.CamData.Rotation * Vector3.left * 2, lineColor, (float)1, false);

        }


        public StylePlus        GetStyle       ( LabelType              type )
        {
            if ( type == LabelType.None )
                return ConsoleStyles.Instance.Styles.Lore.Label_None;
            if ( type == LabelType.Corners )
                return ConsoleStyles.Instance.Styles.Lore.Label_Corners;

            return ConsoleStyles.Instance.Styles.Lore.Label_None;

        }

    }
}
