/*
 * Tests GOAP planning in two ways. First through the example actors, and then directly on a small
 * hand-built agent. The scene tests advance the dragon, the cat and the players with Host.Frame or
 * Host.RunUntil. They read the action currently running through Program.Doing, and check movement,
 * animator state, damage timing and reactions to health. The last test builds Step actions with
 * set costs, preconditions and effects, and gives them to an Agent whose current state never
 * changes. It then checks which chain of actions the planner returns as the goals and the allowed
 * flags change.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using DraviZo.GOAPv2;
using DraviZo.CompyGoapV2;
using DraviZo.Example;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraviZo.Tests {
	public class PlannerTests {
		[Fact]
		public void DragonAndCatWanderWithinRangeAndWait() {
			Host.LoadScene();
			var dragon = Host.BattleDragon(new Vector3(50, 0, 0));
			var cat = Host.Cat(new Vector3(-50, 0, 0));
			Host.Start();
			// Index 0 is always the dragon and index 1 is always the cat, in every array below.
			var agents = new[] { dragon.npc.agent, cat.character.agent };
			var animators = new[] { ((BattleDragon.BattleDragonAI)dragon.npc).animator, cat.character.animator };
			var destinations = new Vector3[2];
			// Holds the time an agent reached its destination, or -1 while it is still travelling.
			var arrived = new float[] { -1, -1 };
			var waits = new List<float>();
			for (var frame = 0; frame < 2400; frame++) {
				Host.Frame();
				for (var i = 0; i < 2; i++) {
					var position = agents[i].transform.position;
					// The dragon's wander target is checked against its own current position, and
					// the cat's against its spawner.
					var center = i == 0 ? position : cat.character.spawner.transform.position;
					// A new destination ends the previous wait. It must lie within 3 units of the
					// center on both x and z, and the length of the wait is recorded if an arrival
					// was seen.
					if (!agents[i].destination.Equals(destinations[i])) {
						destinations[i] = agents[i].destination;
						Assert.InRange(destinations[i].x - center.x, -3, 3);
						Assert.InRange(destinations[i].z - center.z, -3, 3);
						if (arrived[i] >= 0) waits.Add(Time.time - arrived[i]);
						arrived[i] = -1;
					} else if (arrived[i] < 0 && Vector3.Distance(position, destinations[i]) <= 2) {
						arrived[i] = Time.time;
					}
					var distance = Vector3.Distance(position, destinations[i]);
					// For example, a distance of 6 is more than 5.25, so the state is 2 and the
					// speed 1.7. A distance of 4 gives state 1 and speed 0.3.
					var state = distance > 3 * 1.75f ? 2 : distance > 1 ? 1 : 0;
					Assert.Equal(state, animators[i].GetInteger("State"));
					if (state > 0) Assert.Equal(state == 2 ? 1.7f : 0.3f, agents[i].speed);
				}
				Assert.Equal("ActIdle", Program.Doing(dragon));
				Assert.Equal("ActIdle", Program.Doing(cat));
			}
			Assert.True(waits.Count >= 4);
			// Each wait must last between 2 and 10 seconds, with one frame of slack at each end.
			Assert.All(waits, w => Assert.InRange(w, 2 - Host.FrameTime, 10 + Host.FrameTime));
		}

		[Fact]
		public void DragonChasesAndHitsOncePerAttackDuration() {
			Host.LoadScene();
			var dragon = Host.BattleDragon(Vector3.zero);
			var player = Host.Player("Player", new Vector3(0, 0, 6), 100);
			Host.Start();
			var hits = new List<float>();
			player.stats.health.valueChanged += delegate (Attributes.Abstract.AbstractFloat af, float amount) {
				// Every hit must lower health by exactly attackDamage.
				Assert.Equal(-dragon.attackDamage, amount);
				hits.Add(Time.time);
			};
			Host.Frame();
			Assert.Equal("ActChasePlayer", Program.Doing(dragon));
			Assert.Equal(360, dragon.npc.fieldOfView.viewAngle);
			Assert.Equal(50, dragon.npc.fieldOfView.viewRadius);
			Assert.True(Host.RunUntil(delegate { return hits.Count == 1; }, 30));
			Assert.True(Vector3.Distance(dragon.transform.position, player.transform.position) <= dragon.attackRange);
			Assert.Equal("ActAttack", Program.Doing(dragon));
			// A condition that is never true just keeps time running for the whole limit.
			Host.RunUntil(delegate { return false; }, 10);
			Assert.Equal(5, hits.Count);
			// Hits must be spaced at least attackDuration apart, and at most two frames more than
			// that.
			for (var i = 1; i < hits.Count; i++) Assert.InRange(hits[i] - hits[i - 1], dragon.attackDuration, dragon.attackDuration + 2 * Host.FrameTime);
		}

		[Fact]
		public void DragonSwallowsWeakPlayerThenKillsTheNextWithoutSwallowing() {
			Host.LoadScene();
			var dragon = Host.BattleDragon(Vector3.zero);
			var first = Host.Player("First", new Vector3(0, 0, 3), 12);
			var second = Host.Player("Second", new Vector3(0, 0, 80), 12);
			Host.Start();
			// The first player is 3 units away with 12 health. It is swallowed, leaving it
			// inactive and with less than 10 health.
			Assert.True(Host.RunUntil(delegate { return dragon._hack_PlayerInStomach != null; }, 30));
			Assert.Same(first, dragon._hack_PlayerInStomach);
			Assert.True(first.stats.health < 10);
			Assert.False(first.gameObject.activeSelf);
			Host.Frame();
			Assert.False(dragon._hack_canRun);
			Assert.True(Host.RunUntil(delegate { return first.stats.isDead; }, 30));
			Host.RunUntil(delegate { return false; }, 1);
			Assert.Equal("ActIdle", Program.Doing(dragon));

			// The second player is placed 3 units in front of the dragon. It dies while still
			// active and the first player stays in the stomach, which shows it was killed without
			// being swallowed.
			second.transform.position = dragon.transform.position + dragon.transform.forward * 3;
			Assert.True(Host.RunUntil(delegate { return second.stats.isDead; }, 60));
			Assert.True(second.gameObject.activeSelf);
			Assert.Same(first, dragon._hack_PlayerInStomach);
			Host.Frame();
			Assert.Equal("ActIdle", Program.Doing(dragon));
		}

		[Fact]
		public void CatFleesOnlyWhenHurt() {
			Host.LoadScene();
			var cat = Host.Cat(Vector3.zero);
			var player = Host.Player("Player", new Vector3(0, 0, 80), 100);
			Host.Start();
			Host.RunUntil(delegate { return false; }, 5);
			player.transform.position = cat.transform.position + cat.transform.forward * 5;
			Host.Frame();
			Assert.Single(cat.character.fieldOfView.visibleTargets);
			Assert.Equal("ActIdle", Program.Doing(cat));
			// Until this hit, the cat could see the player and still stayed idle.
			cat.character.stats.health.value -= 10;
			Host.Frame();
			Assert.Equal("ActFleePlayer", Program.Doing(cat));
			Assert.Equal(2, cat.character.animator.GetInteger("State"));
			Assert.Equal(1.7f, cat.character.agent.speed);
		}

		/// <summary>
		/// An action whose only procedural check is the allowed flag. IsComplete and Perform are
		/// fixed because only planning is tested here.
		/// </summary>
		class Step : AbstractGoapAction {
			public bool allowed = true;

			public Step(AbstractGoapState precondition, AbstractGoapState effect, float cost) {
				if (precondition != null) preconditions.Add(precondition);
				effects.Add(effect);
				this.cost = cost;
			}

			public override bool IsComplete(BasicGoapAgent agent) { return false; }
			public override bool Perform(BasicGoapAgent agent) { return true; }
			public override bool CheckProceduralPrecondition(BasicGoapAgent agent) { return allowed; }
		}

		/// <summary>
		/// The current state always holds only AttrCanAttack(false). PlanNow turns the result of
		/// Plan into an array, or returns null when there is no plan.
		/// </summary>
		class Agent : BasicGoapAgent {
			public HashSet<AbstractGoapState> goals = new HashSet<AbstractGoapState>();
			public override HashSet<AbstractGoapState> GetCurrentState() { return new HashSet<AbstractGoapState> { new AttrCanAttack(false) }; }
			public override HashSet<AbstractGoapState> GetGoals() { return goals; }
			public AbstractGoapAction[] PlanNow() { var plan = Plan(); return plan == null ? null : plan.ToArray(); }
		}

		[Fact]
		public void PlannerTakesCheapestAllowedPlanOrNone() {
			var agent = new GameObject().AddComponent<Agent>();
			var chase = new Step(null, new AttrCanAttack(true), 1);
			var attack = new Step(new AttrCanAttack(true), new AttrPlayerIsDead(true), 3);
			var swallow = new Step(new AttrCanAttack(true), new AttrSwallowedPlayer(true), 1);
			var digest = new Step(new AttrSwallowedPlayer(true), new AttrPlayerIsDead(true), 1);
			// The steps are added out of order, so the order of any plan comes from the planner.
			// Chase, swallow and digest cost 3 in total, and chase followed by attack costs 4, so
			// the swallow chain wins. With swallow disallowed, chase and attack is the only plan
			// left.
			foreach (var step in new[] { attack, digest, swallow, chase }) agent.AddAction(step);
			Assert.Null(agent.PlanNow());
			agent.goals.Add(new AttrPlayerIsDead(true));
			Assert.Equal(new AbstractGoapAction[] { chase, swallow, digest }, agent.PlanNow());
			swallow.allowed = false;
			Assert.Equal(new AbstractGoapAction[] { chase, attack }, agent.PlanNow());
			// No step has AttrNearPlayer as an effect and the current state does not hold it, so
			// no plan can reach all the goals.
			agent.goals.Add(new AttrNearPlayer(false));
			Assert.Null(agent.PlanNow());
		}
	}
}
