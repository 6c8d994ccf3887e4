/*
 * Tests the property set panel and the inspectors built on it. A selection fills a combo box and a
 * panel of per-set elements whose property grids expose native values through typed descriptors.
 * Edits reach the entity and survive a save and reopen, a dialog adds sets and an element removes
 * them, and closing the world disposes the elements and clears the inspectors. Each test works on
 * its own temporary copy of the sample world, made in the constructor and deleted in Dispose after
 * the world is closed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class PropertySetTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test gets a fresh file name and its own
		/// program.
		/// </summary>
		private string m_strFile = Path.GetTempFileName();
		private aCFormMainApp m_pForm;

		public PropertySetTests()
		{
			File.Copy("Sample.world", m_strFile, true);
			m_pForm = Program.Start(new[] { m_strFile });
		}

		public void Dispose()
		{
			// The world is closed before its file is deleted.
			m_pForm.CloseWorld();
			File.Delete(m_strFile);
		}

		private static T Field<T>(object a_pObject, string a_strName)
		{
			return (T)a_pObject.GetType().GetField(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_pObject);
		}

		private static void Call(object a_pObject, string a_strName)
		{
			a_pObject.GetType().GetMethod(a_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pObject, new object[] { null, EventArgs.Empty });
		}

		private aCPanelPropertySetElement[] Elements()
		{
			// Only the element controls of the scroll panel are taken, in control order.
			return Field<Control>(m_pForm.FormPropertySetAdmin, "m_pScrollablePanelList").Controls.OfType<aCPanelPropertySetElement>().ToArray();
		}

		private string[] ComboItems()
		{
			return Field<ComboBox>(m_pForm.FormPropertySetAdmin, "m_pComboBoxPreferences").Items.Cast<string>().ToArray();
		}

		/// <summary>
		/// The property of that name shown by the element of that property set.
		/// </summary>
		private PropertyDescriptor Property(string a_strSet, string a_strName, out object a_pView)
		{
			// First throws when no element has that caption, so a missing set fails the test at
			// this point.
			PropertyGrid pGrid = Elements().First(e => e.Text == a_strSet).AccessPropertyInspector().GetAccessToPropertyGrid();
			a_pView = pGrid.SelectedObject;
			return TypeDescriptor.GetProperties(a_pView)[a_strName];
		}

		/// <summary>
		/// Whether a read of the property gives its native copy back: the block freed just before
		/// the read is the next one handed out.
		/// </summary>
		private static bool ReadFreesItsCopy(PropertyDescriptor a_pProperty, object a_pView)
		{
			// Allocating and freeing first makes a known 4-byte block the next one to be reused.
			// If the read keeps a copy, the following allocation returns a different address.
			void* pBlock = NativeModule.New(4u);
			NativeModule.Delete(pBlock);
			a_pProperty.GetValue(a_pView);
			void* pNext = NativeModule.New(4u);
			NativeModule.Delete(pNext);
			return pNext == pBlock;
		}

		[Fact]
		public void SelectingAnEntityShowsItsSetsAndClearAndWorldCloseEmptyThePanel()
		{
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			// The combo lists the sets in one order, and the panel holds their elements in the
			// reverse order.
			Assert.Equal(new[] { "Native Entity Properties", "gCItem_PS", "gCDamage_PS" }, ComboItems());
			Assert.Equal(new[] { "gCDamage_PS", "gCItem_PS", "Native Entity Properties" }, Elements().Select(e => e.Text));
			object pView;
			Assert.Equal("It_Sword", Property("Native Entity Properties", "Name", out pView).GetValue(pView));

			// With the second argument true, the first call leaves the label on It_Sword. The
			// repeated call on Smith shows three elements, and the call with It_Sword empties the
			// panel.
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), true);
			Assert.Equal("It_Sword", Field<Label>(m_pForm.FormPropertySetAdmin, "m_pLabelEntityInfo").Text);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), true);
			Assert.Equal(3, Elements().Length);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), true);
			Assert.Empty(Elements());

			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			aCPanelPropertySetElement[] arrShown = Elements();
			m_pForm.CloseWorld();
			// Closing the world disposes every element that was shown, empties the combo and makes
			// the panel read-only.
			Assert.All(arrShown, e => Assert.True(e.IsDisposed));
			Assert.Empty(ComboItems());
			Assert.True(m_pForm.FormPropertySetAdmin.IsReadOnly());
		}

		[Fact]
		public void OutsideTheDefaultClipboardModeASelectionIsNotFollowed()
		{
			aCInsertModeBase pMode = m_pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode;
			// The insert mode's clipboard mode is set to Copy by reflection; in that mode a
			// selection does not reach the panel. The mode is set back to None at the end.
			typeof(aCInsertModeBase).GetField("m_enumClipboardMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pMode, aCInsertModeBase.aEClipboardMode.aEClipboardMode_Copy);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			Assert.True(m_pForm.FormPropertySetAdmin.SelectedEntity == null);
			typeof(aCInsertModeBase).GetField("m_enumClipboardMode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pMode, aCInsertModeBase.aEClipboardMode.aEClipboardMode_None);
		}

		[Fact]
		public void AnI32EditedInTheInspectorSticksAfterReselectAndSaveAndReopen()
		{
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			object pView;
			PropertyDescriptor pGoldValue = Property("gCItem_PS", "GoldValue", out pView);
			Assert.Equal(typeof(int), pGoldValue.PropertyType);
			Assert.Equal(120, pGoldValue.GetValue(pView));
			// Setting the value through the descriptor writes the native I32, and the panel
			// records that wrapper as the property currently being edited.
			pGoldValue.SetValue(pView, 150);
			Assert.Equal(150, pGoldValue.GetValue(pView));
			Assert.IsType<Genome.Properties.Wrapper.aCProperty_I32>(m_pForm.FormPropertySetAdmin.GetCurrentEditedProperty());
			Assert.True(ReadFreesItsCopy(pGoldValue, pView));

			// Selecting another entity and coming back rebuilds the view, so 150 is read from the
			// entity and not from the old view.
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			Assert.Equal(150, Property("gCItem_PS", "GoldValue", out pView).GetValue(pView));

			m_pForm.SaveWorld();
			m_pForm.OpenWorld(m_strFile);
			Assert.Equal("150", eCPropertySetValues.GetValue(eCPropertySetValues.GetPropertySet(eCPropertySetValues.FindEntity("It_Sword"), "gCItem_PS"), "GoldValue"));
		}

		[Fact]
		public void EachOfTwoSameNamedRowsShowsAndEditsItsOwnEntry()
		{
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			PropertyGrid pGrid = Elements().First(e => e.Text == "gCItem_PS").AccessPropertyInspector().GetAccessToPropertyGrid();
			GridItem pRoot = pGrid.SelectedGridItem;
			// The selected item may be any row, so the loop climbs to the root before looking up
			// the set's category.
			while (pRoot.Parent != null)
				pRoot = pRoot.Parent;
			GridItem[] arrScripts = pRoot.GridItems["gCItem_PS"].GridItems.Cast<GridItem>().Where(i => i.Label == "Script").ToArray();
			Assert.Equal(new object[] { "PlaySound|Self||Sword_Draw|", "GiveXP|Player|||10" }, arrScripts.Select(i => i.Value));
			// Only the second Script row is written. After reopening, the first row keeps its
			// text, which shows that each row is tied to its own entry and not to the shared name.
			arrScripts[1].PropertyDescriptor.SetValue(pGrid.SelectedObject, "GiveXP|Player|||20");

			m_pForm.SaveWorld();
			m_pForm.OpenWorld(m_strFile);
			Assert.Equal(new[] { "PlaySound|Self||Sword_Draw|", "GiveXP|Player|||20" }, eCPropertySetValues.GetValues(eCPropertySetValues.GetPropertySet(eCPropertySetValues.FindEntity("It_Sword"), "gCItem_PS"), "Script"));
		}

		[Fact]
		public void I8AndU8PropertiesShowSignedAndUnsignedBytes()
		{
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			object pView;
			PropertyDescriptor pModifier = Property("gCDamage_PS", "Modifier", out pView);
			Assert.Equal(typeof(sbyte), pModifier.PropertyType);
			// -1 cannot be a byte and 200 cannot be an sbyte, so these values prove the signedness
			// of each descriptor.
			Assert.Equal((sbyte)-1, pModifier.GetValue(pView));
			PropertyDescriptor pHits = Property("gCDamage_PS", "Hits", out pView);
			Assert.Equal(typeof(byte), pHits.PropertyType);
			Assert.Equal((byte)200, pHits.GetValue(pView));
			Assert.True(ReadFreesItsCopy(Property("gCDamage_PS", "DamageAmount", out pView), pView));
		}

		[Fact]
		public void AReleasedWrapperGivesNoValue()
		{
			int* pi32Value = (int*)NativeModule.New(4u);
			sbyte* pi8Value = (sbyte*)pi32Value;
			*pi32Value = 7;
			Genome.Properties.Wrapper.aCProperty_I32 pI32 = new Genome.Properties.Wrapper.aCProperty_I32(pi32Value);
			Genome.Properties.Wrapper.aCProperty_I8 pI8 = new Genome.Properties.Wrapper.aCProperty_I8(pi8Value);
			Assert.Equal(7, pI32.GetValue());
			Assert.Equal((sbyte)7, pI8.GetValue());
			// After Release both getters return null, and the block is still freed by the test
			// itself.
			pI32.Release();
			pI8.Release();
			Assert.Null(pI32.GetValue());
			Assert.Null(pI8.GetValue());
			NativeModule.Delete(pi32Value);
		}

		[Fact]
		public void AddPropertyListsTheMissingSetsAndAddsOneAndRemoveTakesItOff()
		{
			eCEntity* pWell = eCPropertySetValues.FindEntity("Well");
			m_pForm.DoSelectEntity(pWell, false);
			aCFormPropertySets pDialog = m_pForm.FormPropertySetAdmin.DialogPropertySets;
			pDialog.Show();
			ListBox pList = Field<ListBox>(pDialog, "m_pListBoxPropertySets");
			// The dialog is expected to list only sets the well is missing, and
			// eCCollisionShape_PS is not offered.
			Assert.DoesNotContain("eCCollisionShape_PS", pList.Items.Cast<string>());
			pList.SelectedItem = "gCDamage_PS";
			// Adding closes the dialog, puts the set into the combo and gives it default values,
			// so DamageType reads 0.
			Call(pDialog, "OnAdd");
			Assert.False(pDialog.Visible);
			Assert.Contains("gCDamage_PS", ComboItems());
			object pView;
			Assert.Equal(0u, Property("gCDamage_PS", "DamageType", out pView).GetValue(pView));

			// The element's remove handler takes the set off the native entity as well as out of
			// the combo and the panel.
			Call(Elements().First(e => e.Text == "gCDamage_PS"), "OnRemoveClick");
			Assert.True(eCPropertySetValues.GetPropertySet(pWell, "gCDamage_PS") == null);
			Assert.DoesNotContain("gCDamage_PS", ComboItems());
			Assert.DoesNotContain("gCDamage_PS", Elements().Select(e => e.Text));
		}

		[Fact]
		public void TheShapeInspectorAndThePropertySetEditorShowTheSelectedEntityUntilTheWorldCloses()
		{
			m_pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Well"), false);
			// The shape inspector groups properties by shape, so Material of the first shape has
			// the category Shape 1.
			Call(m_pForm, "OnViewShapeInspector");
			object pShapes = Field<aCShapeInspector>(m_pForm, "m_pShapeInspector").GetAccessToPropertyGrid().SelectedObject;
			PropertyDescriptor pMaterial = TypeDescriptor.GetProperties(pShapes)["Material"];
			Assert.Equal("Shape 1", pMaterial.Category);
			Assert.Equal(3000000000u, pMaterial.GetValue(pShapes));
			// This check, and the same check on Height below, confirm that reads in these
			// inspectors also give back their native copies.
			Assert.True(ReadFreesItsCopy(pMaterial, pShapes));

			Call(m_pForm, "OnViewPropertySetEditor");
			object pSets = Field<aCFormDialogPropertySetEditor>(m_pForm, "m_pFormPropertySetEditor").m_pPropertyInspector.GetAccessToPropertyGrid().SelectedObject;
			Assert.Equal((ushort)250, TypeDescriptor.GetProperties(pSets)["Height"].GetValue(pSets));
			Assert.True(ReadFreesItsCopy(TypeDescriptor.GetProperties(pSets)["Height"], pSets));
			// After the world closes, the property set editor's grid holds no object and the shape
			// inspector's object exposes no properties.
			m_pForm.CloseWorld();
			Assert.Null(Field<aCFormDialogPropertySetEditor>(m_pForm, "m_pFormPropertySetEditor").m_pPropertyInspector.GetAccessToPropertyGrid().SelectedObject);
			Assert.Empty(TypeDescriptor.GetProperties(Field<aCShapeInspector>(m_pForm, "m_pShapeInspector").GetAccessToPropertyGrid().SelectedObject));
		}
	}
}
