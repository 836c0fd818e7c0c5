/*
 * Runs three scenes one after another and prints how each goes: a battle dragon with two players,
 * a cat, and an inventory drag and drop. Each scene opens with Host.LoadScene, which clears the
 * world and the watches, so objects and watches are set up after it. Host.Start comes once the
 * building is done, so every new component gets Start before the first frame. Host.RunUntil prints
 * a watch whenever its text changes, and the script moves players or deals damage between runs.
 */
using System;
using UnityEngine;
using DraviZo.GOAPv2;
using DraviZo.BattleDragon;
using DraviZo.Util;

namespace DraviZo.Example {
	/// <summary>
	/// Plays each behaviour in a scene of its own and prints what happens.
	/// </summary>
	public static class Program {
		/// <summary>
		/// Passed to RunUntil as the done test, so the run lasts its full span and returns false.
		/// </summary>
		static bool Never() {
			return false;
		}

		/// <summary>
		/// Gives the type name of the action at the head of the plan; a null plan and an empty plan
		/// both read "nothing", since the agent is left with one or the other when it has no plan.
		/// </summary>
		public static string Doing(BasicGoapAgent agent) {
			return agent.currentPlan == null || agent.currentPlan.Count == 0 ? "nothing" : agent.currentPlan.Peek().GetType().Name;
		}

		/// <summary>
		/// The watch is keyed by the player's name, so a second player with the same name would
		/// take over this watch.
		/// </summary>
		static void WatchPlayer(PlayerInput_Compy player) {
			Host.watches[player.name] = delegate {
				return string.Format("health {0:F0}{1}{2}", player.stats.health.value, player.stats.isDead ? ", dead" : "", player.gameObject.activeSelf ? "" : ", out of play");
			};
		}

		/// <summary>
		/// Puts the player in front of the creature, within its view, as the player's input would.
		/// </summary>
		static void WalkInFront(PlayerInput_Compy player, Transform creature, float distance) {
			// The player is placed along the creature's forward, so its angle from forward is 0
			// and only the distance decides whether a FieldOfView sees it: a creature at the
			// origin facing (0,0,1), with distance 6, puts the player at (0,0,6).
			player.transform.position = creature.position + creature.forward * distance;
			Console.WriteLine("{0,7:F2}s {1} walks up to {2}", Time.time, player.name, creature.name);
		}

		public static void Main() {
			Console.WriteLine("== Battle dragon: idle, hunt, swallow and kill ==");
			Host.LoadScene();
			var dragon = Host.BattleDragon(Vector3.zero);
			// Health 16 fails ActSwallowPlayer's below-10 test until this player has lost more
			// than 6; Player 2's 6 passes it.
			var player1 = Host.Player("Player 1", new Vector3(0, 0, 80), 16);
			var player2 = Host.Player("Player 2", new Vector3(80, 0, 0), 6);
			Host.Start();
			var npc = (BattleDragonAI)dragon.npc;
			Host.watches["dragon does"] = delegate { return Doing(dragon); };
			Host.watches["dragon animates"] = delegate { return "State " + npc.animator.GetInteger("State") + ", speed " + npc.agent.speed; };
			Host.watches["dragon goes to"] = delegate { return npc.agent.destination.ToString(); };
			Host.watches["dragon view"] = delegate { return npc.fieldOfView.viewAngle + " degrees, " + npc.fieldOfView.viewRadius + " units"; };
			Host.watches["dragon stomach"] = delegate { return dragon._hack_PlayerInStomach == null ? "empty" : dragon._hack_PlayerInStomach.name; };
			WatchPlayer(player1);
			WatchPlayer(player2);
			// Both players start 80 units away; these 30 seconds are 600 frames of 0.05 s before
			// anyone walks up.
			Host.RunUntil(Never, 30);
			WalkInFront(player1, dragon.transform, 6);
			Host.RunUntil(delegate { return player1.stats.isDead; }, 120);
			// Runs 5 seconds past the death so that what follows it is printed too.
			Host.RunUntil(Never, 5);
			WalkInFront(player2, dragon.transform, 6);
			Host.RunUntil(delegate { return player2.stats.isDead; }, 120);
			Host.RunUntil(Never, 5);

			Console.WriteLine();
			Console.WriteLine("== Cat: idle, flee, die ==");
			Host.LoadScene();
			var catGoap = Host.Cat(Vector3.zero);
			var player = Host.Player("Player", new Vector3(0, 0, 80), 100);
			Host.Start();
			var cat = catGoap.character;
			Host.watches["cat does"] = delegate { return Doing(catGoap); };
			Host.watches["cat animates"] = delegate { return "State " + cat.animator.GetInteger("State") + ", speed " + cat.agent.speed; };
			Host.watches["cat goes to"] = delegate { return cat.agent.destination.ToString(); };
			Host.watches["cat health"] = delegate {
				return string.Format("{0:F0}, bar {1:F2}, fade {2:F2}", cat.stats.health.value, cat.healthImage.fillAmount, cat.smr.material.GetFloat("_BlendAlpha"));
			};
			Host.watches["cat is"] = delegate {
				return string.Format("{0}, dead {1}, planner on {2}, bar shown {3}, collider trigger {4}, rigidbody {5}, in spawner {6}, view {7}/{8}, Die trigger {9}",
					cat._debugStatus ?? "alive", cat.stats.isDead, catGoap.enabled, cat.healthImage.GetComponentInParent<Canvas>().enabled, cat.GetComponent<Collider>().isTrigger,
					cat.GetComponent<Rigidbody>() != null, cat.spawner.compies.Contains(cat), cat.fieldOfView.viewAngle, cat.fieldOfView.viewRadius, cat.animator.GetBool("Die"));
			};
			Host.RunUntil(Never, 30);
			WalkInFront(player, cat.transform, 5);
			Host.RunUntil(Never, 3);
			Console.WriteLine("{0,7:F2}s Player hits the cat for 50", Time.time);
			// Health has max 100 and min 0, so this hit takes it from 100 to 50; the next hit
			// brings it to 0, the minimum, which raises atMinimum once.
			cat.stats.health.value -= 50;
			Host.RunUntil(Never, 5);
			Console.WriteLine("{0,7:F2}s Player hits the cat for 50", Time.time);
			cat.stats.health.value -= 50;
			Host.RunUntil(Never, 2);

			Console.WriteLine();
			Console.WriteLine("== Inventory: drag and drop ==");
			Host.LoadScene();
			DropArea weaponSlot, armorSlot;
			var sword = Host.Inventory(out weaponSlot, out armorSlot);
			Host.Start();
			// The handlers are added before the drags so each drag's outcome is printed beside its
			// drag lines.
			sword.dropOnTarget += delegate (DragAndDroppable item, DropArea area) { Console.WriteLine("{0} dropped on {1}", item.name, area.name); };
			sword.dropRejected += delegate (DragAndDroppable item, DropArea area) { Console.WriteLine("{0} rejected by {1}", item.name, area.name); };
			sword.dropOffTarget += delegate (DragAndDroppable item, DropArea area) { Console.WriteLine("{0} dropped off target", item.name); };
			// The sword goes in Weapon areas; it is dragged onto the Armor slot, then onto
			// nothing, then onto the Weapon slot.
			Host.Drag(sword, armorSlot.gameObject);
			Host.Drag(sword, null);
			Host.Drag(sword, weaponSlot.gameObject);
		}
	}
}
