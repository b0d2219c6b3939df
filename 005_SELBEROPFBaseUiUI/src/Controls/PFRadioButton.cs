/*
 * A radio button whose painted background follows a requested color, or the parent's color, or a
 * pressed color while checked. BackColor and PressedBackColor only store requests. UpdateBackColor
 * turns them into the base BackColor and runs on each setter, check change, parent change and
 * parent color change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELBERO.PF.BaseUi.UI.Controls
{
	/// <summary>
	/// ラジオボタンを表示するグラフィックで描きます。
	/// 他のコンポーネントの一要素として使う場合は、
	/// コンポーネントのBackColorプロパティと同じBackColorプロパティを設定します
	/// また押したときに色を変えることもできます。
	/// </summary>
	public class PFRadioButton : SELBERO.BaseUI.GenericControl.BaseRadioButton
	{
		//他のコンポーネントの一要素として使う場合の背景色

		Color m_BackColor = Color.Transparent;
		/// <summary>
		/// Empty means no pressed color was chosen, so a checked button shows its resolved base
		/// color darkened to 85%.
		/// </summary>
		Color m_PressedBackColor = Color.Empty;

		
		public PFRadioButton()	: base()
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

			//選択時に色を暗くする下or任意の色タイプ
			if(Checked)
			{
				// With a pressed color such as Red, a checked button shows Red whatever the
				// parent's color is, and unchecking restores the resolved base color.
				if(m_PressedBackColor == Color.Empty)
                    base.BackColor = DarkenColor(col, 0.85);
                else
                    base.BackColor = m_PressedBackColor;
			}
			else
                base.BackColor = col;
		}

		new public Color BackColor
		{
			get { return m_BackColor; }
			set
			{
				m_BackColor  = value;
				UpdateBackColor();
			}
		}

		public Color PressedBackColor
		{
			get { return m_PressedBackColor; }
			set
			{
				m_PressedBackColor  = value;
				UpdateBackColor();
			}
		}
		
	}
}
