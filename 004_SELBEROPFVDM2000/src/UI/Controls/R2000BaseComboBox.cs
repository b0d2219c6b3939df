using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI.ThirdParty;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.PF.VDM2000.UI.Controls
{
    /// <summary>
    /// Base combo box with different color for first item
    /// </summary>
    [ComVisible(false)]
    public class R2000BaseComboBox : BaseComboBoxEnhanced
    {
        #region construct/destruct

        /// <summary>
        /// Constructor
        /// </summary>
        public R2000BaseComboBox()
            : base()
        {
        }

        /// <summary>
        /// released from memory
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The item cache is dropped only after the base class has finished disposing.
            base.Dispose(disposing);

            m_AllComboItems = null;
        }
        #endregion Construct/Destruct

        private ComboItem[] m_AllComboItems;

        private string m_MaxItemValue = "";

        private bool m_SettingMaxItems;

        /// <summary>
        /// This method is overridden to store all items from the list
        /// </summary>
        protected override void OnComboItemsSet()
        {
            base.OnComboItemsSet();
            if (m_SettingMaxItems) return;

            // as lng as all items are available the combobox shall be reinitialised
            m_AllComboItems = new ComboItem[Items.Count];
            // Every entry is expected to be a ComboItem; any other entry is stored as null.
            for (int i = 0; i < Items.Count; i++) m_AllComboItems[i] = Items[i] as ComboItem;
            // Runs after the full list has been cached, so the limit applies to the new items.
            string maxvalue = m_MaxItemValue;
            m_MaxItemValue = "";
            SetMaxItemValue(maxvalue);
        }

        /// <summary>
        /// Set the maximal item by the string value
        /// </summary>
        /// <param name="newvalue"></param>
        public void SetMaxItemValue(string newvalue)
        {
            if (m_MaxItemValue != newvalue)
            {
                // store the value
                m_MaxItemValue = newvalue;

                if (m_AllComboItems != null)
                {
                    ComboItem[] matchitems = null;
                    // The default keeps every item when no entry's value equals the limit.
                    int itempos = m_AllComboItems.Length;
                    ComboItem selecteditem = SelectedItem as ComboItem;
                    string itemsearchstring = "";
                    ComboItem matchitem = null;
                    // get the combo item with the value
                    if (selecteditem != null) itemsearchstring = selecteditem.ItemValue;
                    // The old selection is looked up again, but only among the items that are
                    // kept.
                    selecteditem = null;
                    // get the item position where the final combobox items shall end
                    for (int i = 0; i < m_AllComboItems.Length; i++)
                    {
                        matchitem = m_AllComboItems[i];
                        // This test runs before the limit test, so the limit item itself can be
                        // reselected.
                        if (m_AllComboItems[i].ItemValue == itemsearchstring) selecteditem = m_AllComboItems[i];
                        if (m_AllComboItems[i].ItemValue == m_MaxItemValue)
                        {
                            // Example: items A, B, C, D with limit "B" give itempos 2, so only A
                            // and B stay.
                            itempos = i + 1;
                            break;
                        }
                    }

                    matchitems = new ComboItem[itempos];
                    for (int i = 0; i < itempos; i++) matchitems[i] = m_AllComboItems[i];
                    m_SettingMaxItems = true;
                    try { SetComboItems(matchitems); }
                    finally { m_SettingMaxItems = false; }

                    // set the selected item
                    if (selecteditem != null)
                        SelectedItem = selecteditem;
                    else
                        SelectedItem = matchitem;
                }
            }
        }
    }
}
