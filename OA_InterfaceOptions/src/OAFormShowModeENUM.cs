namespace OA_InterfaceOptions
{
    /// <summary>
    /// How a screen is opened: the screen reads it to lay itself out (buttons, docking, saved filter).
    /// </summary>
    public enum OAFormShowModeENUM
    {
        /// <summary>a modal dialog that returns the chosen record(s) (Choose button, Enter, Escape)</summary>
        ShowDialog = 0,
        /// <summary>a child of the main MDI form, as the main program opens screens from the task menu</summary>
        MDIChildForm = 1,
        /// <summary>a separate window that is not modal</summary>
        Show = 2,
        /// <summary>opened by the wizard</summary>
        Wizard = 3,
        /// <summary>placed inside another form as a control</summary>
        Embedded = 4,
        /// <summary>opened to edit or administrate what the screen holds</summary>
        Edit = 5
    }
}
