/*
 * User control for editing an object's title, name, description and numeric ID. Each property
 * reads or writes its underlying control directly, so the values come from whatever the controls
 * hold at that moment in the page lifecycle. The ID is kept as text in a hidden field, so it
 * travels with the form between requests.
 */
using System;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Torrira.Reporting
{
    public class Common_ObjectView : System.Web.UI.UserControl
    {

        #region Web Controls
        protected Label TitleLabel;
        protected Label NameLabel;
        protected RadTextBox NameTextBox;
        protected Label DescriptionLabel;
        protected RadTextBox DescriptionTextBox;
        protected HiddenField HiddenObjectId;
        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Public Properties
        public string Title
        {
            get
            {
                return TitleLabel.Text;
            }
            set
            {
                TitleLabel.Text = value;
            }
        }
        public string Name
        {
            get
            {
                return NameTextBox.Text;
            }
            set
            {
                NameTextBox.Text = value;
            }
        }
        public string Description
        {
            get
            {
                return DescriptionTextBox.Text;
            }
            set
            {
                DescriptionTextBox.Text = value;
            }
        }
        /// <summary>
        /// The getter checks only the label's visibility, while the setter always changes the label
        /// and text box together, so the two stay in step.
        /// </summary>
        public bool DescriptionVisible
        {
            get
            {
                return DescriptionLabel.Visible;
            }
            set
            {
                DescriptionLabel.Visible = value;
                DescriptionTextBox.Visible = value;
            }
        }
        /// <summary>
        /// The hidden field holds the ID as text. An empty field reads as 0, and any other value is
        /// parsed with int.Parse, so non-numeric text throws a FormatException. Storing 0 writes
        /// "0", which also reads back as 0.
        /// </summary>
        public int ObjectID
        {
            get
            {
                if (HiddenObjectId.Value != "")
                    return int.Parse(HiddenObjectId.Value);
                return 0;
            }
            set
            {
                HiddenObjectId.Value = value.ToString();
            }
        }
        #endregion
    }
}
