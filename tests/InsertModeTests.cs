/*
 * Tests the render window's insert modes by calling their mouse and key handlers directly with
 * left-button events on a window started on Sample.world. Placed shapes are read from the editor's
 * physics system for a property set class, found by its index in Module1.s_arrPropertySetClasses;
 * Shapes returns the one for gCCollisionCircle_PS.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class InsertModeTests
	{
		private static MouseEventArgs Left(int a_iX, int a_iY)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, a_iX, a_iY, 0);
		}

		private static eCPhysicsSystem Shapes()
		{
			// IndexOf gives -1 when the class name is not in the list.
			return MW.GetInstanceEditor().GetPhysicsSystem(System.Array.IndexOf(Module1.s_arrPropertySetClasses, "gCCollisionCircle_PS"));
		}

		[Fact]
		public void ACirclePlacedAndScaledWithTheMouseEndsWithThatRadiusOnTheSelectedEntity()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCCircleInsertMode pCircle = new aCCircleInsertMode();
			pForm.FormViewAdmin.CurrentRenderWindow.InsertMode = pCircle;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Well"), false);
			pCircle.OnMouseDown(this, Left(10, 10));
			pCircle.OnMouseMove(this, Left(40, 50));
			// Down at (10,10) places the circle, the move scales it and this second down fixes it:
			// radius √(30² + 40²) = 50.
			pCircle.OnMouseDown(this, Left(40, 50));
			Assert.Equal(1, Shapes().GetShapeCount(eCPropertySetValues.FindEntity("Well")));
			Assert.Equal(50.0f, Shapes().GetCircleRadius(eCPropertySetValues.FindEntity("Well"), 0));
			// After the second down the entity is no longer moving.
			Assert.False(pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving);
		}

		[Fact]
		public void ACirclePlacedInTheDynamicCircleModeIsADynamicCircleAfterSaveAndReopen()
		{
			string strFile = System.IO.Path.GetTempFileName();
			System.IO.File.Copy("Sample.world", strFile, true);
			aCFormMainApp pForm = Program.Start(new[] { strFile });
			// The menu text is checked first, so a change in menu order fails here instead of
			// clicking another tool.
			MenuItem pDynamic = pForm.Menu.MenuItems[4].MenuItems[2];
			Assert.Equal("D&ynamic Collision Circle", pDynamic.Text);
			pDynamic.PerformClick();
			aCInsertModeBase pCircle = pForm.FormViewAdmin.CurrentRenderWindow.InsertMode;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Well"), false);
			pCircle.OnMouseDown(this, Left(10, 10));
			pCircle.OnMouseMove(this, Left(40, 50));
			pCircle.OnMouseDown(this, Left(40, 50));
			pForm.SaveWorld();
			pForm.OpenWorld(strFile);
			eCPhysicsSystem pDynamicCircles = MW.GetInstanceEditor().GetPhysicsSystem(System.Array.IndexOf(Module1.s_arrPropertySetClasses, "gCDynamicCollisionCircle_PS"));
			Assert.Equal(50.0f, pDynamicCircles.GetCircleRadius(eCPropertySetValues.FindEntity("Well"), 0));
			// After reopening, the circle exists only as a dynamic circle of radius 50.
			Assert.Equal(0, Shapes().GetShapeCount(eCPropertySetValues.FindEntity("Well")));
			pForm.CloseWorld();
		}

		[Fact]
		public void EscapeWhileScalingRemovesTheNewCircleOnly()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCCircleInsertMode pCircle = new aCCircleInsertMode();
			pForm.FormViewAdmin.CurrentRenderWindow.InsertMode = pCircle;
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Gate"), false);
			pCircle.OnMouseDown(this, Left(10, 10));
			pCircle.OnMouseMove(this, Left(20, 10));
			Assert.True(pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving);
			pCircle.OnKeyDown(this, new KeyEventArgs(Keys.Escape));
			// Escape removes only the new circle, scaled to radius 10 by the move; the one left
			// has radius 150, and moving stops.
			Assert.Equal(1, Shapes().GetShapeCount(eCPropertySetValues.FindEntity("Gate")));
			Assert.Equal(150.0f, Shapes().GetCircleRadius(eCPropertySetValues.FindEntity("Gate"), 0));
			Assert.False(pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving);
		}

		[Fact]
		public void TwoJointsPickedInTheShapeModeAreLinkedOnMouseUpWithoutBeingSelected()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCShapeInsertMode pShape = new aCShapeInsertMode();
			pForm.FormViewAdmin.CurrentRenderWindow.InsertMode = pShape;
			int iSelected = 0;
			// Subscribed before the two selections, yet the count must stay 0, so selecting in
			// shape mode raises no select event.
			pForm.SelectEntityEvent += delegate { iSelected++; };
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Gate_Joint_Wing"), false);
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Gate_Joint_Post"), false);
			pShape.OnMouseUp(this, Left(0, 0));
			eCPhysicsSystem pJoints = MW.GetInstanceEditor().GetPhysicsSystem(System.Array.IndexOf(Module1.s_arrPropertySetClasses, "eCJoint_PS"));
			Assert.Equal(0, iSelected);
			Assert.Equal(1, pJoints.GetShapeCount(eCPropertySetValues.FindEntity("Gate_Joint_Wing")));
			// Mouse-up links Wing to Post as Wing's single joint shape.
			Assert.Equal("Gate_Joint_Post", pJoints.GetShapeValue(eCPropertySetValues.FindEntity("Gate_Joint_Wing"), 0));
		}

		[Fact]
		public void TheGroupManagerKeepsTheSelectionAndForgetsItWhenItIsCleared()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			List<string> arrSelected = new List<string>();
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Smith"), false);
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), true);
			pForm.GroupManager.GroupSelection();
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("Well"), false);
			pForm.SelectEntityEvent += delegate(object a_pSender, aCSelectEntityEventArgs a_pArgs) { arrSelected.Add(new string(Module1.GetText(&a_pArgs.m_pSelectedEntity->m_strName))); };
			// Well, selected alone, is outside the group, so SelectGroup adds nothing.
			pForm.GroupManager.SelectGroup();
			Assert.Empty(arrSelected);
			pForm.DoSelectEntity(eCPropertySetValues.FindEntity("It_Sword"), false);
			pForm.GroupManager.SelectGroup();
			// The reselection logs "It_Sword"; SelectGroup then adds only Smith, the group's other
			// member.
			Assert.Equal(new[] { "It_Sword", "Smith" }, arrSelected);
		}
	}
}
