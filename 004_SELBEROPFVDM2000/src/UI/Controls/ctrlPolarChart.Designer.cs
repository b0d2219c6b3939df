#pragma warning disable 1591

namespace SELBERO.PF.VDM2000.UI.Controls
{
    partial class ctrlPolarChart
    {
    	/// <summary> 
    	/// Required designer variable.
    	/// </summary>
    	private System.ComponentModel.Container components = null;
    	private System.Windows.Forms.Label lblDebug;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDebug = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblDebug
			// 
			this.lblDebug.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lblDebug.Location = new System.Drawing.Point(112, 0);
			this.lblDebug.Name = "lblDebug";
			this.lblDebug.Size = new System.Drawing.Size(376, 24);
			this.lblDebug.TabIndex = 0;
			this.lblDebug.Text = "label1";
			this.lblDebug.Visible = false;
			// 
			// ctrlPolarChart
			// 
			this.Controls.Add(this.lblDebug);
			this.Name = "ctrlPolarChart";
			this.Size = new System.Drawing.Size(496, 336);
			this.ResumeLayout(false);
		}
		#endregion
    	
	}
}

#pragma warning restore 1591
