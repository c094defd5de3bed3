namespace MelroRo
{
    #region

    using System;

    #endregion

    /// <summary>
    /// The get form view update event args.
    /// </summary>
    public class GetFormViewUpdateEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// The _ view name.
        /// </summary>
        private string _ViewName;

        /// <summary>
        /// The _ ok clicked.
        /// </summary>
        private bool _OKClicked;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GetFormViewUpdateEventArgs"/> class.
        /// </summary>
        /// <param name="ViewName">
        /// The view name.
        /// </param>
        /// <param name="OKClicked">
        /// The ok clicked.
        /// </param>
        public GetFormViewUpdateEventArgs(string ViewName, bool OKClicked)
        {
            // Both values are fixed at construction; the class exposes no setters, so a handler
            // receives a read-only snapshot.
            this._ViewName = ViewName;
            this._OKClicked = OKClicked;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets ViewName.
        /// </summary>
        public string ViewName
        {
            // Returns the name exactly as passed in, which may be null or empty; no trimming or
            // validation happens here.
            get
            {
                return this._ViewName;
            }
        }

        /// <summary>
        /// Gets OKClicked.
        /// </summary>
        public bool OKClicked
        {
            // Carries the caller's OK/cancel outcome alongside the view name, so a handler can
            // tell a confirmed update from a cancelled one.
            get
            {
                return this._OKClicked;
            }
        }

        #endregion
    }
}
