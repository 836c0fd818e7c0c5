/*
 * Checks how character health drives the rest of the game objects, mostly through scenes that the
 * Host helpers build. Each scene test calls LoadScene, creates actors, calls Host.Start and then
 * advances with Host.Frame before reading component state. The Health test runs on its own object,
 * without any scene. The asserts cover the health bar fill, a material blend value, the side
 * effects of death, the hasDied event, value clamping, and which players a field of view reports.
 */
using UnityEngine;
using Xunit;
using DraviZo.Attributes;
using DraviZo.Example;

namespace DraviZo.Tests {
	public class CharacterTests {
		[Fact]
		public void CatShowsItsHealthAndDies() {
			Host.LoadScene();
			var goap = Host.Cat(Vector3.zero);
			Host.Start();
			Host.Frame();
			var cat = goap.character;
			cat.stats.health.value = 50;
			// Going by these asserts, the blend value is 0.25 at half health and 0.5 at zero
			// health.
			Assert.Equal(0.5f, cat.healthImage.fillAmount);
			Assert.Equal(0.25f, cat.smr.material.GetFloat("_BlendAlpha"));
			cat.stats.health.value = 0;
			Assert.Equal(0.5f, cat.smr.material.GetFloat("_BlendAlpha"));
			Assert.False(cat.healthImage.GetComponentInParent<Canvas>().enabled);
			Assert.True(cat.GetComponent<Collider>().isTrigger);
			Assert.Null(cat.GetComponent<Rigidbody>());
			Assert.True(cat.stats.isDead);
			Assert.Equal(-1, cat.animator.GetInteger("State"));
			Assert.True(cat.animator.GetBool("Die"));
			Assert.Equal(0, cat.fieldOfView.viewAngle);
			Assert.Equal(0, cat.fieldOfView.viewRadius);
			Assert.Empty(cat.spawner.compies);
			Assert.Equal("Dead", cat._debugStatus);
			// The position is kept so the test can check that, two frames after death, the goap
			// component is disabled and the body has not moved.
			var position = cat.transform.position;
			Host.Frame();
			Host.Frame();
			Assert.False(goap.enabled);
			Assert.Equal(position, cat.transform.position);
		}

		[Fact]
		public void StatsRaiseHasDiedAndPlayerIsDead() {
			Host.LoadScene();
			var dragon = Host.BattleDragon(Vector3.zero);
			var player = Host.Player("Player", new Vector3(0, 0, 80), 10);
			Host.Start();
			Character died = null;
			dragon.npc.stats.hasDied += delegate (Character c) { died = c; };
			// A drop to 1 does not raise hasDied. Only reaching zero raises it, and it passes the
			// dead character.
			dragon.npc.stats.health.value = 1;
			Assert.Null(died);
			dragon.npc.stats.health.value = 0;
			Assert.Same(dragon.npc, died);
			player.stats.health.value = 1;
			Assert.False(player.stats.isDead);
			// Subtracting 5 from 1 goes below zero, and this still counts as dead.
			player.stats.health.value -= 5;
			Assert.True(player.stats.isDead);
		}

		[Fact]
		public void HealthStaysInRangeAndReachesMinimumOnce() {
			// With a range of 10 to 110, a value of 60 is (60-10)/100, which gives 0.5.
			var health = new Health { min = 10, max = 110, value = 60 };
			var reached = 0;
			health.atMinimum += delegate { reached++; };
			Assert.Equal(0.5f, health.AsPercent());
			health.value = 500;
			Assert.Equal(110, health.value);
			health.value = -5;
			Assert.Equal(10, health.value);
			// The earlier write of -5 was clamped to 10 and already fired atMinimum once. Writing
			// 0 while the value is already at the minimum does not fire it again. Rising to 20 and
			// dropping back to 10 fires it a second time.
			health.value = 0;
			Assert.Equal(1, reached);
			health.value = 20;
			health.value = 10;
			Assert.Equal(2, reached);
		}

		[Fact]
		public void FieldOfViewSeesOnlyActivePlayersInRangeAndAngle() {
			Host.LoadScene();
			var dragon = Host.BattleDragon(Vector3.zero);
			// Measured from the origin, "Seen" is about 8.5 units away and about 21 degrees off
			// the z axis. "Outside angle" is about 51 degrees off that axis, and "Beyond radius"
			// is 11 units away.
			var seen = Host.Player("Seen", new Vector3(3, 0, 8), 10);
			Host.Player("Beyond radius", new Vector3(0, 0, 11), 10);
			Host.Player("Outside angle", new Vector3(5, 0, 4), 10);
			Host.Player("Inactive", new Vector3(0, 0, 5), 10).gameObject.SetActive(false);
			Host.Start();
			Host.Frame();
			Assert.Equal(new[] { seen.transform }, dragon.npc.fieldOfView.visibleTargets);
		}
	}
}
