/*
 * Builds an empty form on FrmViewBase whose constructor only runs the designer setup for font
 * scaling and caption.
 */
using System.Windows.Forms;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.PersonalCenter.View
{
    public partial class FrmNewPerson : FrmViewBase
    {
        public FrmNewPerson()
        {
            InitializeComponent();
        }

        #region web
        private void InitWeb()
        {
        }
        #endregion
    }
}
