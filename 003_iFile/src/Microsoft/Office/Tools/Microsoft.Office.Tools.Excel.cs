namespace Microsoft.Office.Tools {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    // Summary:
    //     Represents an action pane in a document and allows you to add controls to the
    //     action pane, data bind them, and show and hide the action pane.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("b835a67a-c3c0-45ba-9a3f-c878bf531dd5")]
    public interface ActionsPane : System.IDisposable {
        //
        // Summary:
        //     Occurs before the SupportingClasses.ActionsPane can be painted.
        void BeginInit();
        
        //
        // Summary:
        //     Occurs after the SupportingClasses.ActionsPane can be painted.
        void EndInit();
        
        //
        // Summary:
        //     Removes all the controls from the customization's action pane. This includes
        //     the controls that were added at design time and those that were added at run
        //     time.
        void Clear();
        
        //
        // Summary:
        //     Gets or sets which border of the parent control that the action pane is docked
        //     to and determines how it is resized with its parent.
        //
        // Returns:
        //     One of the System.Windows.Forms.DockStyle values. The default is System.Windows.Forms.DockStyle.Right.
        System.Windows.Forms.DockStyle Dock {
            // Dock defaults to Right; changing it alters how the pane resizes together with its
            // parent.
            get;
            // Setting Dock after the controls have been added can reflow them, so set it before
            // filling the pane if the layout matters.
            set;
        }
        
        //
        // Summary:
        //     Gets or sets a value that indicates whether a customization restarts and recovers
        //     from a crash that occurs in a call to the action pane.
        //
        // Returns:
        //     false if a customization shuts down and Microsoft Office notifies the user;
        //     true if a customization restarts and recovers. The default is true.
        bool AutoRecover {
            // With the default of true, a crash inside a pane call restarts the customization
            // rather than shutting it down with a notice to the user.
            get;
            // Setting this to false turns such a crash into a shutdown of the customization.
            set;
        }
        
        //
        // Summary:
        //     Shows the action pane that is bound to a customization's document.
        void Show();
        
        //
        // Summary:
        //     Gets or sets a value that indicates whether the action pane is displayed.
        //
        // Returns:
        //     true if the action pane is visible; otherwise, false. The default is false.
        bool Visible {
            // Visible defaults to false, so the pane stays hidden until Show is called or this is
            // set to true.
            get;
            // Setting Visible has the same effect as calling Show or Hide.
            set;
        }
        
        //
        // Summary:
        //     Gets the controls of a customization's action pane.
        //
        // Returns:
        //     A System.Windows.Forms.Control.ControlCollection that represents the controls
        //     of the action pane.
        System.Windows.Forms.Control.ControlCollection Controls {
            // Clear removes controls from this collection, including any added at design time, so
            // callers that add controls must add them again afterwards.
            get;
        }
        
        //
        // Summary:
        //     Hides the customization's action pane.
        void Hide();
    }
}

namespace Microsoft.Office.Tools.Excel {
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Tools;
    
    
    // Summary:
    //     Represents a factory that can create an action pane and a named range.
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("71A6F4AE-FF75-472B-8E1C-47F913AA9F3F")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface Factory {
        //
        // Summary:
        //     Gets the ribbon factory that is specific to a customization.
        //
        // Returns:
        //     A Microsoft.Office.Tools.Ribbon.RibbonFactory that can create the ribbons for
        //     a specific customization.
        Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory();
        
        //
        // Summary:
        //     Creates a new action pane instance with the specified parameters.
        //
        // Parameters:
        //   serviceProvider:
        //     The service provider that this new action pane will be parented to.
        //
        //   hostItemProvider:
        //     The host item provider for the new instance of an action pane.
        //
        //   primaryCookie:
        //     The primary cookie that uniquely identifies the new action pane.
        //
        //   identifier:
        //     The identifier for the action pane.
        //
        //   containerComponent:
        //     Represents the view on which the action pane will be displayed on.
        //
        // Returns:
        //     The action pane that is created.
        Microsoft.Office.Tools.ActionsPane CreateActionsPane(System.IServiceProvider serviceProvider, Microsoft.Office.Tools.IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent);
        
        //
        // Summary:
        //     Creates a new named range with the specified parameters.
        //
        // Parameters:
        //   serviceProvider:
        //     The service provider that this new named range will be parented to.
        //
        //   hostItemProvider:
        //     The host item provider for the new instance of a named range.
        //
        //   primaryCookie:
        //     The primary cookie that uniquely identifies the new named range.
        //
        //   identifier:
        //     The identifier for the named range.
        //
        //   containerComponent:
        //     Represents the view on which the named range will be displayed on.
        //
        // Returns:
        //     The named range that is created.
        NamedRange CreateNamedRange(System.IServiceProvider serviceProvider, Microsoft.Office.Tools.IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent);
    }
}
