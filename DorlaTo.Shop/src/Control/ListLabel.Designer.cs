namespace DorlaTo.Shop.Control
{
    partial class ListLabel
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
