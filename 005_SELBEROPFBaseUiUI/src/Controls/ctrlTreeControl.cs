/*
 * A menu built on a flex grid in tree mode, where each row holds a TITLE, a MENU variable name and
 * a DISPLAY screen name. Add fills a row, makes it a node at the given level and registers for
 * label updates, so OnLabelUpdate can later swap the placeholder title for the real label.
 * Selecting a row asks the DisplayManager to show that row's screen. OnInitialised opens the first
 * row's screen, so rows added after initialisation open nothing at startup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util; //Column,Node
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.BaseUi.UI.Controls
{
	/// <summary>
	/// 登場画面の左のメニュー用
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]	
	public class ctrlTreeControl : BaseControl
	{
		const string CCOL_TITLE = "TITLE";
		const string CCOL_MENU = "MENU";
		const string CCOL_DISPLAY = "DISPLAY";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private C1.Win.C1FlexGrid.C1FlexGrid treeData;
		/// <summary>
		/// Created once in the constructor and passed to every AddSDKLabelObserver call, so all
		/// observed names share one handler.
		/// </summary>
		private OnLabelUpdateDelegate m_UpdateDelegate;
		private System.Windows.Forms.Panel panelBottom;
		
		public ctrlTreeControl()
		{	
			InitializeComponent();
			m_UpdateDelegate = new SELBERO.BaseUI.GenericControl.BaseControl.OnLabelUpdateDelegate(OnLabelUpdate);	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer で生成されたコード 
		/// <summary>
		/// Designer サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで編集しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlTreeControl));
			this.panelBottom = new System.Windows.Forms.Panel();
			this.treeData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
			this.SuspendLayout();
			// 
			// panelBottom
			// 
			this.panelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelBottom.Controls.Add(this.treeData);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBottom.Location = new System.Drawing.Point(0, 0);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(192, 220);
			this.panelBottom.TabIndex = 4;
			// 
			// treeData
			// 
			this.treeData.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.treeData.BackColor = System.Drawing.Color.Transparent;
			this.treeData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
			this.treeData.ColumnInfo = resources.GetString("treeData.ColumnInfo");
			this.treeData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeData.ExtendLastCol = true;
			this.treeData.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.treeData.Location = new System.Drawing.Point(0, 0);
			this.treeData.Name = "treeData";
			this.treeData.Rows.Count = 0;
			this.treeData.Rows.DefaultSize = 17;
			this.treeData.Rows.Fixed = 0;
			this.treeData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.treeData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.treeData.ShowSort = false;
			this.treeData.Size = new System.Drawing.Size(190, 218);
			this.treeData.StyleInfo = resources.GetString("treeData.StyleInfo");
			this.treeData.TabIndex = 0;
			this.treeData.Tree.Column = 0;
			this.treeData.Tree.Indent = 16;
			this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
			this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
			this.treeData.RowColChange += new System.EventHandler(this.treeData_RowColChange);
			// 
			// ctrlTreeControl
			// 
			this.AutoSize = true;
			this.Controls.Add(this.panelBottom);
			this.Name = "ctrlTreeControl";
			this.Size = new System.Drawing.Size(192, 220);
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the screen of the first row's DISPLAY value once components are ready; with no rows
		/// or no DisplayManager nothing is opened.
		/// </summary>
		protected override void	OnInitialised()
		{
			//ウインドウがコンストラクトされ、各部品が生成完了した段階で呼ばれます。
			//ここから他部品へのアクセスが可能になります。
			if(DisplayManager !=null && treeData.Rows.Count > 0)
				DisplayManager.ShowDisplay((string)this.treeData[0,CCOL_DISPLAY]);
			
			base.OnInitialised();
		}

		/// <summary>
		/// Only the first row whose MENU matches is retitled; with duplicate names the later rows
		/// keep their placeholder.
		/// </summary>
		private void OnLabelUpdate(string variablename, string label)
		{
			for(int i=0; i<this.treeData.Rows.Count; i++)
			{
				if((string)this.treeData[i,CCOL_MENU] == variablename)
				{
					this.treeData[i,CCOL_TITLE] = label;
					break;
				}
			}
		}


		private void treeData_RowColChange(object sender, System.EventArgs e)
		{
			if(treeData.RowSel>=0 && DisplayManager !=null 
				&& treeData[treeData.RowSel, CCOL_DISPLAY] != null)
			{
				DisplayManager.ShowDisplay((string)this.treeData[treeData.RowSel,CCOL_DISPLAY]);
				try
				{
					Focus();	//これをやらないとツリーメニューの↑↓キーが効かなくなる
				}
				catch
				{
				}
			}
		}

		public void Add(string variablename, int nodelevel)
		{
			this.Add(variablename, nodelevel, variablename);
		}

		public void Add(string variablename, int nodelevel, string displayname)
		{
			C1.Win.C1FlexGrid.RowCol newrow = this.treeData.Rows.Add();
			int rowidx = newrow.Index;
			
			// Placeholder shown until OnLabelUpdate supplies the label; for example, "Setup"
			// appears as "#Setup#".
			this.treeData[rowidx, CCOL_TITLE] = "#"+variablename+"#";
			this.treeData[rowidx, CCOL_MENU] = variablename;
			this.treeData[rowidx, CCOL_DISPLAY] = displayname;

			this.treeData.Rows[rowidx].IsNode = true;
			this.treeData.Rows[rowidx].Node.Level = nodelevel;
			
			AddSDKLabelObserver(variablename, m_UpdateDelegate);
		}

		
		/// <summary>
		/// Matches against the MENU column, which holds the variable name given to Add, not the
		/// DISPLAY column. Bold marks a changed entry and Normal clears the mark, and only the
		/// first match is styled.
		/// </summary>
		public void SetChangeSign(string displayname, bool changeflag)
		{
			for(int i=0; i<this.treeData.Rows.Count; i++)
			{
				if((string)this.treeData[i,CCOL_MENU] == displayname)
				{
					if(changeflag)
						this.treeData.Rows[i].Style = this.treeData.Styles["Bold"];
					else
						this.treeData.Rows[i].Style = this.treeData.Styles["Normal"];
					break;
				}
			}
		}


		public void SetSelectedDisplay(string displayname)
		{
			bool bFound = false;
			// When the current row already shows this screen, the selection is left alone.
			if(treeData.RowSel >= 0 && (treeData.Rows[treeData.RowSel][CCOL_DISPLAY] as string) == displayname)
				bFound = true;

			if(bFound == false)	
			{
				// Searches from the last row upward, so with duplicate DISPLAY values the lowest
				// matching row is selected.
				for(int i=this.treeData.Rows.Count-1; i>=0; i--)
				{				
					C1.Win.C1FlexGrid.Row arow = treeData.Rows[i];
					if((arow[CCOL_DISPLAY] as string) == displayname)
					{
						treeData.Select(arow.Index, 0);
						break;
					}
				}
			}		
		}
	}
}
