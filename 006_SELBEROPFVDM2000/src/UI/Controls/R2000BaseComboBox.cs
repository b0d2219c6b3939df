/*
 * Lets the list of a combo box be cut off after the item whose ItemValue matches a chosen maximum,
 * while a full copy of the items is kept so that a later, higher maximum can show them again.
 * OnComboItemsSet takes that full copy and then applies the stored maximum again, so the limit
 * still holds after the items are replaced.
 */
using System;
using System.Runtime.InteropServices;

using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.VDM2000.UI.Controls
{

	/// <summary>
	/// R2000BaseComboBox
	/// </summary>
	[ComVisible(false)]
	public class R2000BaseComboBox : BaseComboBoxEnhanced
	{
		/// <summary>
		/// The full, untruncated item list taken at the last OnComboItemsSet. It stays null until
		/// then, and SetMaxItemValue only stores the new value while it is null.
		/// </summary>
		private ComboItem[]		m_AllComboItems = null;

		private string			m_MaxItemValue = "";


		/// <summary>
		/// Constructor Methode.
		/// </summary>
		public R2000BaseComboBox()
		{
		}


		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			m_AllComboItems = null;
		}

		protected override void OnComboItemsSet()
		{
			base.OnComboItemsSet ();
			
			m_AllComboItems = new ComboItem[Items.Count];
			for(int i1=0; i1<Items.Count; i1++)
			{
				m_AllComboItems[i1] = Items[i1] as ComboItem;
			}

			// The field is cleared before the call because SetMaxItemValue does nothing when the
			// value is unchanged. Without this step the limit would not be applied to the new
			// items.
			string maxItemValue = m_MaxItemValue;
			m_MaxItemValue = "";
			SetMaxItemValue(maxItemValue);
		}

		public void SetMaxItemValue(string newvalue)
		{

			if (m_MaxItemValue != newvalue)
			{
				m_MaxItemValue = newvalue;

				if (m_AllComboItems != null)
				{
					ComboItem[] NewItems = null;
					int NumOfItems = m_AllComboItems.Length;
					ComboItem CurItem = this.SelectedItem as ComboItem;
					string CurItemValue = "";
					ComboItem LastItem = null;

					if ((CurItem as Object) != null) CurItemValue = CurItem.ItemValue;
					CurItem = null;

				
					// The scan stops at the matching item, so CurItem is only found inside the
					// kept range. If no item matches, all items stay. For example, with A,B,C,D
					// and a maximum of "B", the list becomes A,B.
					for(int i1 = 0; i1 < m_AllComboItems.Length; i1++)
					{
						LastItem = m_AllComboItems[i1];
						if (m_AllComboItems[i1].ItemValue == CurItemValue)
						{
							CurItem = m_AllComboItems[i1];
						}
						if (m_AllComboItems[i1].ItemValue == m_MaxItemValue)
						{
							NumOfItems = i1 + 1;
							break;
						}	
					}

					NewItems = new ComboItem[NumOfItems];

					for(int i1 = 0; i1 < NumOfItems; i1++)
					{
						NewItems[i1] = m_AllComboItems[i1];
					}

					SetComboItems(NewItems);
				
					// If the earlier selection was cut off, the last kept item is selected. With C
					// selected in A,B,C,D and a maximum of "B", B becomes selected.
					if (CurItem != null)
					{
						SelectedItem = CurItem;
					}
					else
					{
						SelectedItem = LastItem;
					}
				}
			}

		}
	}
}
