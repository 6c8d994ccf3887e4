using System;
using System.Collections.Generic;
using Xunit;

namespace Genome.Tests
{
	public unsafe class EntityToolsTests
	{
		private readonly aCFormMainApp m_pForm = Program.Start(new[] { "Sample.world" });

		private static eCEntity* Entity(string a_strName)
		{
			gCWorld* pWorld = Externals.GetCurrentWorld();
			for (int i = 0; i < pWorld->m_iEntityCount; i++)
				if (new string(Module1.GetText(&pWorld->GetEntityAt(i)->m_strName)) == a_strName)
					return pWorld->GetEntityAt(i);
			return null;
		}

		private List<string> Events()
		{
			List<string> arrEvents = new List<string>();
			m_pForm.ClearSelectionEvent += delegate { arrEvents.Add("clear"); };
			m_pForm.SelectEntityEvent += (s, e) => arrEvents.Add("select " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			m_pForm.UnselectEntityEvent += (s, e) => arrEvents.Add("unselect " + new string(Module1.GetText(&e.m_pSelectedEntity->m_strName)));
			return arrEvents;
		}

		[Fact]
		public void AMultiSelectionOfASelectedEntityTakesItOut()
		{
			List<string> arrEvents = Events();
			m_pForm.DoSelectEntity(Entity("Smith"), false);
			m_pForm.DoSelectEntity(Entity("Well"), true);
			m_pForm.DoSelectEntity(Entity("Smith"), true);
			m_pForm.DoSelectEntity(Entity("Smith"), true);
			Assert.Equal(new[] { "clear", "select Smith", "select Well", "unselect Smith", "select Smith" }, arrEvents);
		}
	}
}
