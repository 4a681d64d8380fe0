using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {
        /// <summary>
        /// The click action of each sheet image button, keyed by the button's OnAction name
        /// ("sheet name!button name").
        /// </summary>
        public static Dictionary<string, Action> SheetButtonActions = new Dictionary<string, Action>();

        /// <summary>
        /// Puts an image button on the sheet: the picture at imagePath, named name, at left/top
        /// with the given size, floating over the cells. A button of that name already on the
        /// sheet is replaced. click is kept under the button's OnAction name.
        /// </summary>
        public void AddControlToWorksheet(string imagePath, string name, float left, float top, float width, float height, Worksheet ws, Action click)
        {
            try
            {
                Shape oldShape = ws.Shapes.Item(name) as Shape;
                if (oldShape != null)
                {
                    oldShape.Delete();
                }
            }
            catch
            {
                // No button of that name yet.
            }

            Shape button = ws.Shapes.AddPicture(imagePath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, left, top, width, height);
            button.Name = name;
            button.Placement = XlPlacement.xlFreeFloating;
            button.OnAction = ws.Name + "!" + name;
            SheetButtonActions[button.OnAction] = click;
        }

        /// <summary>
        /// The primary-statements placeholder of a layout, which gives the element of each cell.
        /// </summary>
        private static bool IsPrimaryPlaceholder(Placeholder p)
        {
            return p.PlaceholderId == "#PRIM#";
        }

        /// <summary>
        /// A placeholder that marks the last table row as a (typed) total row.
        /// </summary>
        private static bool IsTotalRowPlaceholder(Placeholder p)
        {
            return p.PlaceholderId == PlaceholderIdentifier.TypedTotal;
        }
    }
}
