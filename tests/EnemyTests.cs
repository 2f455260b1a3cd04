/*
 * Tests of the enemy's wait, walk, hits and return home, and of the lob launcher and its bombs, on
 * scenes of box colliders. Enemy builds a playing scene and records the enemy's three events in
 * the shared events list. Launcher puts the launcher on a tagged main camera and registers the
 * bomb as a prefab, so fired bombs can be found by the Projectile tag. Time advances only through
 * Host.Step and Session.Run.
 */
using System.Collections.Generic;
using System.Linq;
using Crosstales.Games.OustSanta;
using UnityEngine;
using Xunit;

public class EnemyTests
{
  /// <summary>
  /// This list is static and shared by every test, so Enemy clears it first.
  /// </summary>
  static readonly List<string> events = new List<string>();

  static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger = false, string tag = "Untagged")
  {
    GameObject go = Session.Make(name, at);
    (go.tag, go.transform.localScale) = (tag, size);
    go.AddComponent<Collider>().isTrigger = trigger;
    return go;
  }

  /// <summary>A playing scene: the ground, an enemy at the origin aimed at a house 10 units away, its home 20 away.</summary>
  static EnemyController Enemy(float delay, float attackSpeed)
  {
    Session.Start();
    Session.Game();
    Context.Data.State = State.Playing;
    events.Clear();
    Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
    GameObject enemy = Box("Enemy", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
    enemy.AddComponent<Animator>();
    enemy.AddComponent<NavMeshAgent>();
    enemy.AddComponent<Rigidbody>();
    EnemyController ec = enemy.AddComponent<EnemyController>();
    (ec.Delay, ec.AttackSpeed) = (delay, attackSpeed);
    // The house is a trigger 10 units toward -z, and home is a Home-tagged trigger 20 units toward
    // +z.
    ec.Target = Box("House", new Vector3(0, 1, -10), new Vector3(2, 2, 2), true);
    ec.Home = Box("Home", new Vector3(0, 1, 20), new Vector3(4, 4, 4), true, "Home").transform;
    ec.OnEnemyHit += go => events.Add("Hit");
    ec.OnEnemyHome += go => events.Add("Home");
    ec.OnEnemyHitTarget += go => events.Add("Target");
    return ec;
  }

  static (AccurateLob, Camera) Launcher()
  {
    GameObject main = Session.Make("Main Camera", new Vector3(0, 10, -10));
    main.tag = "MainCamera";
    Camera camera = main.AddComponent<Camera>();
    AccurateLob lob = main.AddComponent<AccurateLob>();
    lob.target = Session.Make("Target", Vector3.zero).transform;
    lob.bomb = Box("Bomb", Vector3.zero, Vector3.one * 0.5f, tag: "Projectile");
    lob.bomb.AddComponent<Bomb>();
    // Fired bombs are copies of this prefab and carry its Projectile tag.
    Host.MakePrefab(lob.bomb);
    return (lob, camera);
  }

  [Fact]
  public void EnemyWaitsThenWalksToItsTargetOnlyWhilePlaying()
  {
    EnemyController enemy = Enemy(1, 2);
    NavMeshAgent agent = enemy.GetComponent<NavMeshAgent>();
    Animator anim = enemy.GetComponent<Animator>();
    Session.Run(0.5f);
    // During the 1-second delay the enemy stands still, with its collider off and its body
    // kinematic.
    Assert.Equal((0f, 0f, false, true, 0f), (agent.speed, anim.speed, enemy.collider.enabled, enemy.rigidbody.isKinematic, enemy.transform.position.z));
    Session.Run(1);
    Assert.Equal((2f, 1f, 1f, true, false), (agent.speed, anim.speed, anim.GetFloat("Speed"), enemy.collider.enabled, enemy.rigidbody.isKinematic));
    Context.Data.State = State.Pause;
    float z = enemy.transform.position.z;
    Session.Run(1);
    Assert.Equal((0f, 0f, z), (agent.speed, anim.speed, enemy.transform.position.z));
    Context.Data.State = State.Playing;
    // At speed 2, five more seconds cover the remaining way to the house, so only Target is
    // raised.
    Session.Run(5);
    Assert.Equal(new[] { "Target" }, events);
  }

  [Fact]
  public void FirstProjectileSendsTheEnemyHome()
  {
    EnemyController enemy = Enemy(0, 0);
    Session.Run(0.2f);
    GameObject Drop()
    {
      GameObject projectile = Box("Bomb", enemy.transform.position, Vector3.one, tag: "Projectile");
      Session.Run(0.2f);
      return projectile;
    }
    // The first projectile touching the enemy is destroyed and counts as a hit. The enemy then
    // turns home at agent speed 7 and animator speed 2.
    Assert.DoesNotContain(Drop(), GameObject.FindGameObjectsWithTag("Projectile"));
    Assert.Equal(("Hit", 7f, 2f), (string.Join(",", events), enemy.GetComponent<NavMeshAgent>().speed, enemy.GetComponent<Animator>().speed));
    // A second projectile is left alone, so only the first hit counts.
    Assert.Contains(Drop(), GameObject.FindGameObjectsWithTag("Projectile"));
    // At speed 7, three seconds cover 21 units, past the home 20 units away.
    Session.Run(3);
    Assert.Equal(new[] { "Hit", "Home" }, events);
  }

  [Fact]
  public void LobAimsAtThePointUnderTheMouseAndFiresOnClick()
  {
    Session.Start();
    Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
    var (lob, camera) = Launcher();
    Vector3 spot = new Vector3(3, 0, 12);
    Input.mousePosition = camera.WorldToScreenPoint(spot);
    Host.Step(0.1f);
    Session.Near(spot, lob.target.position);
    Session.Near((spot - camera.transform.position).normalized, camera.transform.forward);
    Host.Click(camera.WorldToScreenPoint(spot));
    Host.Step(0.1f);
    Bomb bomb = GameObject.FindGameObjectsWithTag("Projectile").Single().GetComponent<Bomb>();
    Session.Near(spot, bomb.targetPosition);
    // The new bomb starts at the camera and carries the clicked point as its target.
    Session.Near(camera.transform.position, bomb.transform.position);
    Input.mousePosition = new Vector3(400, 600, 0);
    Host.Step(0.1f);
    Session.Near(spot, lob.target.position);
  }

  [Fact]
  public void BombLobsAndLandsExactlyOnItsTarget()
  {
    Session.Start();
    Bomb bomb = Session.Make("Bomb", new Vector3(0, 10, -10)).AddComponent<Bomb>();
    bomb.targetPosition = new Vector3(3, 0, 20);
    for (int i = 0; i < 10; i++)
    {
      Host.Step(0.05f);
      Vector3 at = bomb.transform.position;
      // The straight line from (0, 10, -10) to the target drops 10 units over 30 in z, so y = 10 -
      // (z + 10) / 3. Staying above it for half a second shows the bomb takes an arc.
      Assert.True(at.y > 10 - (at.z + 10) / 3, "above the straight line at " + at);
    }
    Session.Run(2);
    Assert.Equal(new Vector3(3, 0, 20), bomb.transform.position);
  }

  [Fact]
  public void BombLandingOnTheEnemyIsAHit()
  {
    EnemyController enemy = Enemy(0, 0);
    var (lob, camera) = Launcher();
    Session.Run(0.2f);
    Host.Click(camera.WorldToScreenPoint(enemy.transform.position));
    Host.Step(0.1f);
    Vector3 below = new Vector3(lob.target.position.x, 0, lob.target.position.z);
    // The camera aims at the ground point under the clicked enemy.
    Session.Near((below - camera.transform.position).normalized, camera.transform.forward);
    Session.Run(2);
    // The landing bomb is a projectile touching the enemy, so it is destroyed and counts as the
    // hit.
    Assert.Equal("Hit", events.First());
    Assert.Empty(GameObject.FindGameObjectsWithTag("Projectile"));
  }
}
