/*
 * Builds an int dropdown listing the targets that Targettings.GetTargets finds on o. Each item
 * shows the target attribute's Name, uses its Description as the tooltip, and carries its Index
 * cast to int as the value.
 */
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.ChalkBoards;
using SeltaVel.Ui.Layouts.DropDowns;
using UnityEngine;

namespace SeltaVel.Ui.Layouts.DropDowns.Extensions
{
    public static class VarEquationTargetterDropDowns
    {
        public static DropDownMenuAlt<int> GetDropDown(this Targettings obj, object o)
        {
            DropDownMenuAlt<int> returneit = new DropDownMenuAlt<int>(TextAnchor.MiddleCenter);
            List<DropDownMenuAltItem<int>> items = new List<DropDownMenuAltItem<int>>();

            TargetPack targets = Targettings.GetTargets(o);
            // Sorting by Index fixes the item order no matter what order the targets come back in.
            foreach (Target target in targets.All().OrderBy(t => t.Attribute.Index))
            {
                items.Add(new DropDownMenuAltItem<int>() {Name = target.Attribute.Name, ToolTip = target.Attribute.Description, ObjectForAction = (int)target.Attribute.Index});
            }
            
            returneit.SetItems(items.ToArray());

            return returneit;
        }
    }
}
