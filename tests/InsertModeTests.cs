using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Genome.Tests
{
	public unsafe class InsertModeTests
	{
		private static eCEntity* Entity(string a_strName)
		{
			gCWorld* pWorld = Externals.GetCurrentWorld();
			for (int i = 0; i < pWorld->m_iEntityCount; i++)
				if (new string(Module1.GetText(&pWorld->GetEntityAt(i)->m_strName)) == a_strName)
					return pWorld->GetEntityAt(i);
			return null;
		}

		private static MouseEventArgs Left(int a_iX, int a_iY)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, a_iX, a_iY, 0);
		}

		private static eCPhysicsSystem Shapes()
		{
			return MW.GetInstanceEditor().GetPhysicsSystem(System.Array.IndexOf(Module1.s_arrPropertySetClasses, "gCCollisionCircle_PS"));
		}

		[Fact]
		public void ACirclePlacedAndScaledWithTheMouseEndsWithThatRadiusOnTheSelectedEntity()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCCircleInsertMode pCircle = new aCCircleInsertMode();
			pForm.FormViewAdmin.CurrentRenderWindow.InsertMode = pCircle;
			pForm.DoSelectEntity(Entity("Well"), false);
			pCircle.OnMouseDown(this, Left(10, 10));
			pCircle.OnMouseMove(this, Left(40, 50));
			pCircle.OnMouseDown(this, Left(40, 50));
			Assert.Equal(1, Shapes().GetShapeCount(Entity("Well")));
			Assert.Equal(50.0f, Shapes().GetCircleRadius(Entity("Well"), 0));
			Assert.False(pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving);
		}

		[Fact]
		public void EscapeWhileScalingRemovesTheNewCircleOnly()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCCircleInsertMode pCircle = new aCCircleInsertMode();
			pForm.FormViewAdmin.CurrentRenderWindow.InsertMode = pCircle;
			pForm.DoSelectEntity(Entity("Gate"), false);
			pCircle.OnMouseDown(this, Left(10, 10));
			pCircle.OnMouseMove(this, Left(20, 10));
			Assert.True(pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving);
			pCircle.OnKeyDown(this, new KeyEventArgs(Keys.Escape));
			Assert.Equal(1, Shapes().GetShapeCount(Entity("Gate")));
			Assert.Equal(150.0f, Shapes().GetCircleRadius(Entity("Gate"), 0));
			Assert.False(pForm.FormViewAdmin.CurrentRenderWindow.DefaultInsertMode.IsEntityMoving);
		}

		[Fact]
		public void TwoJointsPickedInTheShapeModeAreLinkedOnMouseUpWithoutBeingSelected()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			aCShapeInsertMode pShape = new aCShapeInsertMode();
			pForm.FormViewAdmin.CurrentRenderWindow.InsertMode = pShape;
			int iSelected = 0;
			pForm.SelectEntityEvent += delegate { iSelected++; };
			pForm.DoSelectEntity(Entity("Gate_Joint_Wing"), false);
			pForm.DoSelectEntity(Entity("Gate_Joint_Post"), false);
			pShape.OnMouseUp(this, Left(0, 0));
			eCPhysicsSystem pJoints = MW.GetInstanceEditor().GetPhysicsSystem(System.Array.IndexOf(Module1.s_arrPropertySetClasses, "eCJoint_PS"));
			Assert.Equal(0, iSelected);
			Assert.Equal(1, pJoints.GetShapeCount(Entity("Gate_Joint_Wing")));
			Assert.Equal("Gate_Joint_Post", pJoints.GetShapeValue(Entity("Gate_Joint_Wing"), 0));
		}

		[Fact]
		public void TheGroupManagerKeepsTheSelectionAndForgetsItWhenItIsCleared()
		{
			aCFormMainApp pForm = Program.Start(new[] { "Sample.world" });
			List<string> arrSelected = new List<string>();
			pForm.DoSelectEntity(Entity("Smith"), false);
			pForm.DoSelectEntity(Entity("It_Sword"), true);
			pForm.GroupManager.GroupSelection();
			pForm.DoSelectEntity(Entity("Well"), false);
			pForm.SelectEntityEvent += delegate(object a_pSender, aCSelectEntityEventArgs a_pArgs) { arrSelected.Add(new string(Module1.GetText(&a_pArgs.m_pSelectedEntity->m_strName))); };
			pForm.GroupManager.SelectGroup();
			Assert.Empty(arrSelected);
			pForm.DoSelectEntity(Entity("It_Sword"), false);
			pForm.GroupManager.SelectGroup();
			Assert.Equal(new[] { "It_Sword", "Smith" }, arrSelected);
		}
	}
}
