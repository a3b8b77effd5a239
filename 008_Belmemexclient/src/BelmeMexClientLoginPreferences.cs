using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Forms.PropertyGridInternal;

namespace Belmemex.client
{
   /// <summary>
   /// Preferences management for the FCS Client form
   /// Stored in Windows registry
   /// </summary>
   public partial class BelmeMexClientLoginPreferences
   {
      /// <summary>
      /// Every key is a plain name, or a site name plus "_" plus the control name, so the same
      /// control is kept separately for each site.
      /// </summary>
      public String Load(String name)
      {
         return GetProfileValue(name, "");
      }

      public void Save(String name, String value)
      {
         WriteProfileValue(name, value);
      }

      public String LoadSite()
      {
         return GetProfileValue("site", string.Empty);
      }

      public void SaveSite(String siteName)
      {
         WriteProfileValue("site", siteName);
      }

      public void Load(ComboBox control)
      {
         var siteComboBoxIndex = GetProfileValue(control.Name, -1);

         // A stored index of -1, or no stored value, leaves the selection unchanged. An index
         // beyond the item count throws.
         if (siteComboBoxIndex >= 0)
         {
            control.SelectedIndex = siteComboBoxIndex;
         }
      }

      public void Save(ComboBox control)
      {
         WriteProfileValue(control.Name, control.SelectedIndex);
      }

      public void Load(String siteName, TextBox textBox)
      {
         var value = GetProfileValue(siteName + "_" + textBox.Name, "");

         if (value != null)
         {
            textBox.Text = value;
         }
      }

      public void Save(String siteName, TextBox textBox)
      {
         WriteProfileValue(siteName + "_" + textBox.Name, textBox.Text);
      }

      public void Load(String siteName, RadioButton radioButton)
      {
         var value = GetProfileValue(siteName + "_" + radioButton.Name, -1);

         // -1 means no value is stored. 0 or 1 is written as the Checked state.
         if (value != -1)
         {
            radioButton.Checked = Convert.ToBoolean(value);
         }
      }

      public void Save(String siteName, RadioButton radioButton)
      {
         WriteProfileValue(siteName + "_" + radioButton.Name, radioButton.Checked ? 1 : 0);
      }


      public void Load(String siteName, ComboBox control)
      {
         var value = GetProfileValue(siteName + "_" + control.Name, "");

         if (value != null)
         {
            control.Text = value;
         }
      }

      /// <summary>
      /// Unlike Load, this returns the stored text without touching the control.
      /// </summary>
      public String LoadText(String siteName, ComboBox control)
      {
         var value = GetProfileValue(siteName + "_" + control.Name, "");

         return value;
      }



      public void Save(String siteName, ComboBox control)
      {
         WriteProfileValue(siteName + "_" + control.Name, control.Text);
      }
      

      public void Load(String siteName, CheckBox checkBox)
      {
         var value = GetProfileValue(siteName + "_" + checkBox.Name, -1);

         if (value != -1)
         {
            checkBox.Checked = Convert.ToBoolean(value);
         }
      }

      public void Save(String siteName, CheckBox checkBox)
      {
         WriteProfileValue(siteName + "_" + checkBox.Name, checkBox.Checked ? 1 : 0);
      }
   }
}
