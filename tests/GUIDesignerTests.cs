/*
 * Tests the GUI designer's control wrappers: style properties that map to bits of Style, a
 * property edit flowing from the properties window back into the editor's control list, and the
 * name-value converter for list control types.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public class GUIDesignerTests
	{
		[Fact]
		public void StyleSwitchesSetTheirBitsAsTheSettersSay()
		{
			GUIListCtrl pListCtrl = new GUIListCtrl();
			pListCtrl.MultiSelect = false;
			pListCtrl.NoColumnHeader = true;
			// MultiSelect false adds 0x0004 and NoColumnHeader adds 0x4000; turning MultiSelect
			// back on clears only 0x0004.
			Assert.Equal(0x4004, pListCtrl.Style);
			pListCtrl.MultiSelect = true;
			Assert.Equal(0x4000, pListCtrl.Style);

			GUIButton pButton = new GUIButton();
			pButton.TextAlign = ContentAlignment.TopLeft;
			pButton.TextAlign = ContentAlignment.BottomCenter;
			// After TopLeft then BottomCenter, Style holds 0x0B00 and TextAlign returns
			// BottomCenter.
			Assert.Equal(0x0B00, pButton.Style);
			Assert.Equal(ContentAlignment.BottomCenter, pButton.TextAlign);

			GUIStatic pStatic = new GUIStatic();
			pStatic.MultiLine = false;
			pStatic.TextAlign = ContentAlignment.MiddleRight;
			Assert.False(pStatic.MultiLine);
			Assert.Equal(ContentAlignment.MiddleRight, pStatic.TextAlign);
		}

		[Fact]
		public void AnEditInGUIPropertiesReachesTheEditorThroughItsContext()
		{
			aCFormGUIEditor pEditor = new aCFormGUIEditor();
			pEditor.Show();
			aCFormGUIToolboxProperties pProperties = pEditor.FormProperties;
			ListViewItem pItem = pEditor.m_pListViewControls.Items[4];
			pItem.Selected = true;
			Assert.IsType<GUIListCtrl>(pProperties.SelectedControl);

			// The edit goes through the type descriptor, and the raised change event then writes
			// 0x0003 into the item's second column.
			TypeDescriptor.GetProperties(pProperties.SelectedControl)["Type"].SetValue(pProperties.SelectedControl, 3);
			pProperties.m_pPropertyGrid_PropertyValueChanged(pProperties.m_pPropertyGrid, new PropertyValueChangedEventArgs(null, 0));
			Assert.Equal("0x0003", pItem.SubItems[1].Text);
			pEditor.Close();
		}

		[Fact]
		public void TheListCtrlTypeConverterTurnsEachNameIntoItsValueAndBack()
		{
			aCTypeConverter_ListCtrlType pConverter = new aCTypeConverter_ListCtrlType();
			string[] arrNames = { "Icon", "Report", "SmallIcon", "List" };
			Assert.Equal(new object[] { 0, 1, 2, 3 }, pConverter.GetStandardValues(null).Cast<object>());
			for (int i = 0; i < arrNames.Length; i++)
			{
				Assert.Equal(i, pConverter.ConvertFromString(arrNames[i]));
				Assert.Equal(arrNames[i], pConverter.ConvertToString(i));
			}
			// Names outside the four throw NotSupportedException.
			Assert.Throws<NotSupportedException>(() => pConverter.ConvertFromString("Tile"));
		}
	}
}
