using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DraviZo.Attributes;
using DraviZo.BattleDragon;
using DraviZo.Characters.Cat;
using DraviZo.Util;

namespace DraviZo.Example {
	/// <summary>
	/// Does the host's part: builds in code the objects the game's scenes hold, sets their fields as
	/// the inspector would, starts them, runs frames and sends pointer events.
	/// </summary>
	public static class Host {
		public const float FrameTime = 0.05f;
		/// <summary>
		/// Printed after each frame whenever their text changes.
		/// </summary>
		public static readonly Dictionary<string, Func<string>> watches = new Dictionary<string, Func<string>>();
		static readonly Dictionary<string, string> printed = new Dictionary<string, string>();

		/// <summary>
		/// Empties the world, as loading a scene does, and lays a terrain and a main camera.
		/// </summary>
		public static void LoadScene() {
			foreach (var go in GameObject.scene.ToArray()) UnityEngine.Object.Destroy(go);
			watches.Clear();
			printed.Clear();
			New("Terrain", null, Vector3.zero).AddComponent<Terrain>();
			var camera = New("Main Camera", null, new Vector3(0, 5, -10));
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
		}

		public static GameObject New(string name, Transform parent, Vector3 localPosition) {
			var go = new GameObject();
			go.name = name;
			go.transform.SetParent(parent);
			go.transform.localPosition = localPosition;
			return go;
		}

		public static PlayerInput_Compy Player(string name, Vector3 position, float health) {
			var go = New(name, null, position);
			go.tag = "Player";
			var input = go.AddComponent<PlayerInput_Compy>();
			input.stats = go.AddComponent<PlayerStats>();
			input.stats.health = new Health { max = health, value = health };
			return input;
		}

		public static BattleDragonGOAPv2 BattleDragon(Vector3 position) {
			var go = New("Battle Dragon", null, position);
			var dragon = go.AddComponent<BattleDragonAI>();
			dragon.agent = go.AddComponent<NavMeshAgent>();
			dragon.fieldOfView = go.AddComponent<FieldOfView>();
			dragon.animator = go.AddComponent<Animator>();
			dragon.stats = go.AddComponent<CharacterStats>();
			dragon.stats.health = new Health { max = 200, value = 200 };
			var goap = go.AddComponent<BattleDragonGOAPv2>();
			goap.wanderRange = 3;
			return goap;
		}

		/// <summary>
		/// A cat under a CompySpawner, with its health-bar Canvas.
		/// </summary>
		public static CatGoap Cat(Vector3 position) {
			var spawner = New("Compy Spawner", null, position).AddComponent<CompySpawner>();
			var go = New("Cat", spawner.transform, Vector3.zero);
			var cat = go.AddComponent<CatCharacter>();
			go.AddComponent<NavMeshAgent>();
			cat.fieldOfView = go.AddComponent<FieldOfView>();
			go.AddComponent<Animator>();
			go.AddComponent<SkinnedMeshRenderer>();
			go.AddComponent<Collider>();
			go.AddComponent<Rigidbody>();
			go.AddComponent<CharacterStats>().health = new Health { max = 100, value = 100 };
			var bar = New("Health Bar", go.transform, new Vector3(0, 1, 0));
			bar.AddComponent<Canvas>();
			bar.AddComponent<FaceTarget>();
			cat.healthImage = New("Fill", bar.transform, Vector3.zero).AddComponent<Image>();
			cat.spawner = spawner;
			spawner.compies.Add(cat);
			var goap = go.AddComponent<CatGoap>();
			goap.wanderRange = 3;
			return goap;
		}

		/// <summary>
		/// An inventory Canvas with a weapon and an armor slot, and a bag holding a potion, a sword
		/// that goes in weapon slots, and a shield.
		/// </summary>
		public static DragAndDroppable Inventory(out DropArea weaponSlot, out DropArea armorSlot) {
			var canvas = New("Inventory", null, Vector3.zero);
			canvas.AddComponent<Canvas>();
			weaponSlot = New("Weapon Slot", canvas.transform, new Vector3(100, 50, 0)).AddComponent<DropArea>();
			weaponSlot.dropAreas = new[] { DropAreaEnum.Weapon };
			armorSlot = New("Armor Slot", canvas.transform, new Vector3(200, 50, 0)).AddComponent<DropArea>();
			armorSlot.dropAreas = new[] { DropAreaEnum.Armor };
			var bag = New("Bag", canvas.transform, new Vector3(0, 200, 0));
			New("Potion", bag.transform, new Vector3(0, 0, 0));
			var sword = New("Sword", bag.transform, new Vector3(40, 0, 0)).AddComponent<DragAndDroppable>();
			sword.dropAreas = new[] { DropAreaEnum.Weapon };
			New("Shield", bag.transform, new Vector3(80, 0, 0));
			return sword;
		}

		/// <summary>
		/// Calls Start on each object's components, as Unity does before the first frame.
		/// </summary>
		public static void Start() {
			foreach (var go in GameObject.scene.ToArray()) go.SendMessage("Start");
		}

		/// <summary>
		/// Advances Time and calls Update on each enabled component of each active object.
		/// </summary>
		public static void Frame() {
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach (var go in GameObject.scene.ToArray()) {
				if (!go.activeSelf) continue;
				foreach (var behaviour in go.GetComponents<Behaviour>()) {
					var update = behaviour.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (behaviour.enabled && update != null) update.Invoke(behaviour, null);
				}
			}
		}

		/// <summary>
		/// Runs frames until done says so or the seconds run out; false when they ran out.
		/// </summary>
		public static bool RunUntil(Func<bool> done, float seconds) {
			for (var end = Time.time + seconds; Time.time < end; ) {
				Frame();
				foreach (var watch in watches) {
					var now = watch.Value();
					string was;
					if (!printed.TryGetValue(watch.Key, out was) || was != now) {
						printed[watch.Key] = now;
						Console.WriteLine("{0,7:F2}s {1}: {2}", Time.time, watch.Key, now);
					}
				}
				if (done()) return true;
			}
			return false;
		}

		/// <summary>
		/// What Unity's event system would send with the pointer over the given object, or over
		/// nothing.
		/// </summary>
		public static PointerEventData Pointer(GameObject over) {
			return new PointerEventData { pointerEnter = over, position = over == null ? new Vector3(500, 500, 0) : over.transform.position };
		}

		/// <summary>
		/// Drags the item onto the given object: begin drag, drag, end drag.
		/// </summary>
		public static void Drag(DragAndDroppable item, GameObject over) {
			item.OnBeginDrag(Pointer(item.gameObject));
			((IDragHandler)item).OnDrag(Pointer(over));
			Console.WriteLine("dragging {0}: under {1} under {2}, blocks raycasts {3}, at {4}", item.name, item.transform.parent.name, item.transform.parent.parent.name, item.group.blocksRaycasts, item.transform.position);
			item.OnEndDrag(Pointer(over));
			Console.WriteLine("dropped {0}: under {1} at index {2}, at {3}", item.name, item.transform.parent.name, item.transform.GetSiblingIndex(), item.transform.position);
		}
	}
}
