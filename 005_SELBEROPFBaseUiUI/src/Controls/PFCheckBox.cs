/*
 * A check box that paints itself darker while checked. Its BackColor property only stores a
 * requested color. UpdateBackColor resolves the color to show, taking the requested color or the
 * parent's color when the request is Transparent, and writes it to the base BackColor. It runs
 * again on every setter call, check change, parent change and parent color change.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELBERO.PF.BaseUi.UI.Controls
{
	/// <summary>
	/// チェックボックスのvisible属性が必要（登録画面のラジオボタン項目で使用）
	/// </summary>
	public class PFCheckBox : SELBERO.BaseUI.GenericControl.BaseCheckBox
	{
		//他のコンポーネントの一要素として使う場合の背景色

		Color m_BackColor = Color.Transparent;

		
		public PFCheckBox()	: base()
		{
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}


		protected override void OnCheckedChanged(EventArgs e)
		{		
			base.OnCheckedChanged (e);
			UpdateBackColor();
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{		
			base.OnParentBackColorChanged (e);
			UpdateBackColor();
		}

		protected override void OnParentChanged(EventArgs e)
		{		
			base.OnParentChanged (e);
			UpdateBackColor();
		}

		/// <summary>
		/// Scales each channel and truncates, so factor 0.85 turns (200,100,50) into (170,85,42);
		/// the three-value FromArgb gives an opaque result, and a factor outside 0..1 returns the
		/// input unchanged.
		/// </summary>
		private Color DarkenColor( Color color, double factor )
		{
			// rounded semitone 255 * Brigthness			
			if(factor <0.0f || factor >1.0f) return color;
			int r = (int)(factor*color.R);
			int g = (int)(factor*color.G);
			int b = (int)(factor*color.B);

			return Color.FromArgb(r,g,b);
		}

		private void UpdateBackColor()
		{
			Color col = m_BackColor;
			if(col == Color.Transparent) //デフォルト
				if(Parent!=null)
					col = Parent.BackColor;
				else
					col= DefaultBackColor;

			//選択時に色を暗くする上タイプ
			if(Checked)
				base.BackColor = DarkenColor(col, 0.85);
			else
				base.BackColor = col;
		}

		[DefaultValue(typeof(Color), "Transparent")]
		new public Color BackColor
		{
			get { return m_BackColor; }
			set
			{
				m_BackColor  = value;
				UpdateBackColor();
			}
		}
	}
}
