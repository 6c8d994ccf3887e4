/*
 * Drives the shader material editor with no world loaded. Menu handlers add end modules, and
 * connections are made either by simulated drags or directly with SetInput. A layout step then
 * places the nodes on the panel. The tests compare graphs through Describe and check several
 * behaviours: layout gives separate columns, bad links are refused, a class change keeps matching
 * links, an edit marks dependent previews dirty, and a failed load changes nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class ShaderMaterialEditorTests
	{
		/// <summary>
		/// The editor as the main window's Tools menu opens it.
		/// </summary>
		private static aCFormShaderMaterialEditor OpenEditor()
		{
			aCFormMainApp pForm = Program.Start(new string[0]);
			Call(pForm, "OnShaderMaterialEditor", null, EventArgs.Empty);
			return pForm.FormShaderMaterialEditor;
		}

		private static void Call(object a_pForm, string a_strHandler, params object[] a_arrArgs)
		{
			// Handlers called with no arguments get a null sender and empty event arguments, the
			// signature click handlers take.
			a_pForm.GetType().GetMethod(a_strHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a_pForm, a_arrArgs.Length == 0 ? new object[] { null, EventArgs.Empty } : a_arrArgs);
		}

		/// <summary>
		/// A connection drag from the input of one node that ends over a point of the panel.
		/// </summary>
		private static void DragInput(aCFormShaderMaterialEditor a_pEditor, eCShaderEllementBase* a_pEllement, int a_iInput, Point a_ptEnd)
		{
			// BeginDrag starts a drag from the node's input, and the panel's mouse-up handler ends
			// it at the given point in panel coordinates.
			a_pEditor.BeginDrag(a_pEditor.FindShaderNodeOf(a_pEllement), a_iInput);
			Call(a_pEditor, "m_paShaderEllements_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, a_ptEnd.X, a_ptEnd.Y, 0));
		}

		private static void Link(aCFormShaderMaterialEditor a_pEditor, eCShaderEllementBase* a_pEllement, int a_iInput, eCShaderEllementBase* a_pSource)
		{
			Rectangle rcSource = a_pEditor.FindShaderNodeOf(a_pSource).Bounds;
			// The drop point is the centre of the source node's bounds, so the drop lands on that
			// node.
			DragInput(a_pEditor, a_pEllement, a_iInput, new Point(rcSource.X + rcSource.Width / 2, rcSource.Y + rcSource.Height / 2));
		}

		/// <summary>
		/// Class, rectangle, property texts and linked inputs (as indexes) of the shader and its end
		/// modules.
		/// </summary>
		private static string Describe(eCShaderBase* a_pShader)
		{
			// The shader is index 0 and end module i is index i + 1. Inputs are written as these
			// indexes, and as -1 when null or not in the list. Two graphs at different addresses
			// therefore give equal strings when their structure is equal.
			List<int> arrEllements = new List<int> { (int)a_pShader };
			for (int i = 0; i < a_pShader->GetNumEndModules(); i++)
				arrEllements.Add((int)a_pShader->GetEndModule(i));
			string strGraph = "";
			foreach (int iEllement in arrEllements)
			{
				eCShaderEllementBase* pEllement = (eCShaderEllementBase*)iEllement;
				strGraph += pEllement->GetClassName() + " " + pEllement->GetViewportRect();
				for (int i = 0; i < pEllement->m_iPropertyCount; i++)
					strGraph += " " + pEllement->GetPropertyText(i);
				for (int i = 0; i < pEllement->GetNumInputs(); i++)
					strGraph += " " + arrEllements.IndexOf((int)pEllement->GetInput(i));
				strGraph += ";";
			}
			return strGraph;
		}

		[Fact]
		public void ANewMaterialWithATextureMapAndAConstantColorLinkedToItsShaderLoadsBackAsTheSameGraph()
		{
			aCFormShaderMaterialEditor pEditor = OpenEditor();
			Call(pEditor, "m_buNew_Click");
			Call(pEditor, "menuItem5_Click");
			Call(pEditor, "menuItem8_Click");
			// button5_Click lays the nodes out, as the next test checks, so every node has bounds
			// to drop on before Link is used.
			Call(pEditor, "button5_Click");
			eCShaderBase* pShader = pEditor.GetShader();
			Link(pEditor, &pShader->m_Ellement, 0, pShader->GetEndModule(0));
			Link(pEditor, &pShader->m_Ellement, 3, pShader->GetEndModule(1));
			Assert.True(pShader->m_Ellement.GetInput(0) == pShader->GetEndModule(0) && pShader->m_Ellement.GetInput(3) == pShader->GetEndModule(1));

			string strFile = Path.GetTempFileName();
			pEditor.SaveMaterial(strFile);
			// Loading builds a new shader at a different address. Equal descriptions mean class,
			// rectangles, property texts and links were all restored, and the loaded end module
			// also gets a node on the panel.
			Assert.True(pEditor.LoadMaterial(strFile));
			Assert.True(pEditor.GetShader() != pShader);
			Assert.Equal(Describe(pShader), Describe(pEditor.GetShader()));
			Assert.NotNull(pEditor.FindShaderNodeOf(pEditor.GetShader()->GetEndModule(1)));
		}

		[Fact]
		public void ArrangeLaysTheNodesOutInColumnsWithoutOverlap()
		{
			aCFormShaderMaterialEditor pEditor = OpenEditor();
			Call(pEditor, "m_buNew_Click");
			foreach (string strHandler in new[] { "menuItem5_Click", "menuItem11_Click", "menuItem8_Click", "menuItem6_Click" })
				Call(pEditor, strHandler);
			eCShaderBase* pShader = pEditor.GetShader();
			// Links are set directly here: the shader's input 0 takes end module 0, and end module
			// 0's input 0 takes end module 1.
			pShader->m_Ellement.SetInput(0, pShader->GetEndModule(0));
			pShader->GetEndModule(0)->SetInput(0, pShader->GetEndModule(1));
			Call(pEditor, "button5_Click");

			List<Rectangle> arrBounds = new List<Rectangle> { pEditor.FindShaderNodeOf(&pShader->m_Ellement).Bounds };
			for (int i = 0; i < 4; i++)
				arrBounds.Add(pEditor.FindShaderNodeOf(pShader->GetEndModule(i)).Bounds);
			// Every pair of node rectangles, including the two unlinked modules, must be disjoint.
			for (int i = 0; i < arrBounds.Count; i++)
				for (int j = i + 1; j < arrBounds.Count; j++)
					Assert.False(arrBounds[i].IntersectsWith(arrBounds[j]), arrBounds[i] + " " + arrBounds[j]);
			// scroller -> texture map -> shader from left to right
			Assert.True(arrBounds[2].Right < arrBounds[1].Left && arrBounds[1].Right < arrBounds[0].Left);
		}

		[Fact]
		public void ALinkThatWouldLoopOrTakeTexCoordsForAColorIsRefusedAndADropOnThePanelUnlinks()
		{
			aCFormShaderMaterialEditor pEditor = OpenEditor();
			Call(pEditor, "m_buNew_Click");
			foreach (string strHandler in new[] { "menuItem6_Click", "menuItem6_Click", "menuItem11_Click" })
				Call(pEditor, strHandler);
			Call(pEditor, "button5_Click");
			eCShaderBase* pShader = pEditor.GetShader();
			eCShaderEllementBase* pCombinerA = pShader->GetEndModule(0);
			eCShaderEllementBase* pCombinerB = pShader->GetEndModule(1);

			// The first link is accepted. The second would close a loop, and the third would feed
			// end module 2 into a colour input, so both are refused and the drag ends either way.
			Link(pEditor, pCombinerA, 0, pCombinerB);
			Link(pEditor, pCombinerB, 0, pCombinerA);
			Link(pEditor, pCombinerA, 1, pShader->GetEndModule(2));
			Assert.True(pCombinerA->GetInput(0) == pCombinerB && pCombinerB->GetInput(0) == null && pCombinerA->GetInput(1) == null);
			Assert.False(pEditor.IsInDrag());

			// Ending a drag from a linked input at the panel point (670, 300) removes the link.
			DragInput(pEditor, pCombinerA, 0, new Point(670, 300));
			Assert.True(pCombinerA->GetInput(0) == null);
		}

		[Fact]
		public void ANewShaderTakesTheEndModulesAndTheLinksOfTheInputsItHasByName()
		{
			aCFormShaderMaterialEditor pEditor = OpenEditor();
			Call(pEditor, "m_buNew_Click");
			Call(pEditor, "menuItem5_Click");
			Call(pEditor, "menuItem8_Click");
			eCShaderBase* pShader = pEditor.GetShader();
			pShader->m_Ellement.SetInput(0, pShader->GetEndModule(0));
			pShader->m_Ellement.SetInput(3, pShader->GetEndModule(1));
			eCShaderEllementBase* pTextureMap = pShader->GetEndModule(0);

			// menuItem24_Click replaces the shader with an eCShaderWater. The two end modules stay
			// and input 0 keeps the texture map, but every other input is empty, including input
			// 3, which was linked before.
			Call(pEditor, "menuItem24_Click");
			pShader = pEditor.GetShader();
			Assert.Equal("eCShaderWater", pShader->m_Ellement.GetClassName());
			Assert.Equal(2, pShader->GetNumEndModules());
			Assert.True(pShader->m_Ellement.GetInput(0) == pTextureMap);
			for (int i = 1; i < pShader->m_Ellement.GetNumInputs(); i++)
				Assert.True(pShader->m_Ellement.GetInput(i) == null);
		}

		[Fact]
		public void SelectingANodeShowsItsPropertiesAndAnEditMarksThePreviewsItFeedsDirty()
		{
			aCFormShaderMaterialEditor pEditor = OpenEditor();
			Call(pEditor, "m_buNew_Click");
			foreach (string strHandler in new[] { "menuItem11_Click", "menuItem5_Click", "menuItem8_Click" })
				Call(pEditor, strHandler);
			eCShaderBase* pShader = pEditor.GetShader();
			eCShaderEllementBase*[] arrEllements = { &pShader->m_Ellement, pShader->GetEndModule(0), pShader->GetEndModule(1), pShader->GetEndModule(2) };
			// The chain runs from end module 0 into end module 1 into the shader, with end module
			// 2 left out, and all previews are then marked clean.
			pShader->m_Ellement.SetInput(0, arrEllements[2]);
			arrEllements[2]->SetInput(0, arrEllements[1]);
			foreach (eCShaderEllementBase* pEllement in arrEllements)
				pEllement->SetPreviewDirty(false);

			pEditor.SetSelectedShaderNode(pEditor.FindShaderNodeOf(arrEllements[1]));
			PropertyGrid pGrid = ((aCPropertyInspector)typeof(aCFormShaderMaterialEditor).GetField("m_pPropertyInspector", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pEditor)).GetAccessToPropertyGrid();
			// The changed-value handler is what writes the grid edit into the node, so it is
			// called here as the grid would call it. SpeedU is the node's property 0.
			TypeDescriptor.GetProperties(pGrid.SelectedObject)["SpeedU"].SetValue(pGrid.SelectedObject, "2");
			Call(pEditor, "OnPropertyChangedValue", pGrid, null);
			Assert.Equal("2", arrEllements[1]->GetPropertyText(0));
			// The edited node and the two nodes it feeds downstream are dirty, while the unlinked
			// module stays clean.
			Assert.Equal(new[] { true, true, true, false }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => arrEllements[i]->IsPreviewDirty()));
		}

		[Fact]
		public void LoadOfAFileThatIsNoMaterialIsReportedAndChangesNothing()
		{
			string strMessage = null;
			// The timer starts before the load so that its ticks, running in the modal loop, find
			// the modal form, keep its caption and close it, which lets LoadMaterial return.
			Timer pTimer = new Timer { Interval = 100 };
			pTimer.Tick += delegate
			{
				foreach (Form pOpen in Application.OpenForms)
					if (pOpen.Modal)
					{
						strMessage = pOpen.Text;
						pOpen.Close();
						pTimer.Stop();
						return;
					}
			};
			pTimer.Start();
			aCFormShaderMaterialEditor pEditor = OpenEditor();
			Assert.False(pEditor.LoadMaterial("Sample.world"));
			Assert.Equal("Open Material", strMessage);
			// The failed load of the world file leaves the editor without a shader, just as it was
			// before.
			Assert.True(pEditor.GetShader() == null);
		}
	}
}
