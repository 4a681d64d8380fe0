/*
 * A property grid that shows its selected object as read-only or editable by attaching a
 * ReadOnlyAttribute through TypeDescriptor, reapplying the stored flag whenever the selection
 * changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace iFile.ProjectCreator
{
    public class ReadOnlyPropertyGrid : PropertyGrid
    {
        private bool _readOnly;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                SetObjectAsReadOnly(SelectedObject, _readOnly);
            }
        }

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            // The flag is applied before the base handler runs, so a newly selected object is
            // shown in the current state.
            SetObjectAsReadOnly(SelectedObject, _readOnly);
            base.OnSelectedObjectsChanged(e);
        }

        private void SetObjectAsReadOnly(object selectedObject, bool isReadOnly)
        {
            if (SelectedObject != null)
            {
                TypeDescriptor.AddAttributes(SelectedObject, new Attribute[] { new ReadOnlyAttribute(_readOnly) });
                // Refresh redraws the grid so its editors follow the attribute just added.
                this.Refresh();
            }
        }
    }
}
