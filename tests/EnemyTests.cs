/*
 * Drives the dungeon spider, the tower spiders, the falling rocks and the boss through stepped
 * frames, and checks what each does to itself, to the player and to the scene. Enemies come from
 * the Tower helpers or from the local DungeonSpider and Rock helpers, which wire in the player,
 * the message Text, the door and the rock's sound. Damage is dealt by calling each enemy's
 * decreaseHealth through Hit. Results are read from positions, Animator bools, the message text,
 * the isPlaying flags, and whether GameObject.Find still returns an object of a given name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// An enemy counts as dead once GameObject.Find no longer returns an object with its name.
    /// </summary>
    private static bool Alive(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// dynamic lets one helper call decreaseHealth on SpiderController, SpiderControllerFinal and
    /// BossController, which share no shown base type. The single Step after all the hits gives the
    /// enemy one frame to react to its new health before the caller asserts.
    /// </summary>
    private static void Hit(dynamic enemy, int times)
    {
        for (int i = 0; i < times; i++)
            enemy.decreaseHealth();
        Engine.Step();
    }

    /// <summary>
    /// Unlike Tower.Spider, this also hands the spider the tower's door, which it should open when
    /// it dies.
    /// </summary>
    private static SpiderController DungeonSpider(Tower t, Vector3 position)
    {
        SpiderController spider = Program.Make("Spider", position, typeof(Collider), typeof(Animator), typeof(SpiderController)).GetComponent<SpiderController>();
        spider.gameObject.tag = "Spider";
        spider.player = t.player.transform;
        spider.message = t.message;
        spider.door = t.door;
        return spider;
    }

    /// <summary>
    /// The particle system is a child of the enemy, which is where a rock's hit is expected to find
    /// it and start it.
    /// </summary>
    private static ParticleSystem Sparks(Component owner)
    {
        ParticleSystem sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
        sparks.transform.SetParent(owner.transform);
        return sparks;
    }

    /// <summary>
    /// The rock is a falling trigger body placed above an enemy. Its explosion field is set through
    /// dynamic because RockTrigger and RockTriggerFinal share no shown type. The returned
    /// AudioSource serves both as the "it hit" flag and as a handle on the rock's position.
    /// </summary>
    private static AudioSource Rock<T>(Vector3 position) where T : Component
    {
        GameObject rock = Program.Make("Rock", position, typeof(Rigidbody), typeof(Collider), typeof(AudioSource), typeof(T));
        rock.GetComponent<Collider>().isTrigger = true;
        ((dynamic)rock.GetComponent<T>()).explosion = rock.GetComponent<AudioSource>();
        return rock.GetComponent<AudioSource>();
    }

    [Fact]
    public void DungeonSpiderChasesBitesHealsWhenThePlayerDiesAndOpensTheDoorWhenKilled()
    {
        Tower t = new Tower();
        SpiderController spider = DungeonSpider(t, new Vector3(0, 1, -10));
        Animator animator = spider.GetComponent<Animator>();
        // The spider starts 10 units from the player. At the default agent speed of 3.5 per second
        // it should be near z = -6.5 after one second, past the -7 checked.
        Engine.Run(1);
        Assert.True(spider.transform.position.z > -7);
        Assert.True(animator.GetBool("walk"));
        Assert.False(animator.GetBool("attack"));
        Engine.Run(1.2f);
        Assert.True(animator.GetBool("attack"));
        // The attack animation starts before the bite lands: nothing at 2.2 s, "Ouch!" by 3 s.
        Assert.Equal("", t.message.text);
        Engine.Run(0.8f);
        Assert.Equal("Ouch!", t.message.text);

        // One bite plus these three hits are four of the five the player survives, so the next
        // bite kills him. Being at x = 20 afterwards is where the death is expected to leave him.
        Hit(spider, 4);
        for (int i = 0; i < 3; i++)
            Assert.False(t.control.decreaseHealth());
        Engine.Run(1.2f);
        Assert.Equal(20, t.player.transform.position.x);
        // The four earlier hits no longer count, because the player's death healed the spider.
        // Five fresh hits are needed, and the fifth kills it.
        Hit(spider, 1);
        Assert.True(Alive("Spider"));
        Hit(spider, 4);
        Assert.False(Alive("Spider"));
        // The Animator is still readable after Find stops returning the spider, so the death flag
        // can be checked.
        Assert.True(animator.GetBool("dead"));
        Assert.True(t.door.GetComponent<Animator>().GetBool("open"));
    }

    [Fact]
    public void RockFallingOnASpiderHurtsItAndIsParkedOnceBelowTheFloor()
    {
        Tower t = new Tower();
        // With speed 0 the spider stays under the rock instead of walking off toward the player.
        SpiderController spider = DungeonSpider(t, new Vector3(150, 1, 0));
        spider.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
        ParticleSystem sparks = Sparks(spider);
        AudioSource explosion = Rock<RockTrigger>(new Vector3(150, 4, 0));
        Engine.Run(1);
        Assert.True(explosion.isPlaying);
        Assert.True(sparks.isPlaying);
        // Four hits finish a spider of five health, so the rock itself must have counted as the
        // first.
        Hit(spider, 4);
        Assert.False(Alive("Spider"));

        Engine.Run(2);
        // Once below the floor the rock is moved to a fixed point and its gravity is switched off.
        // The repeat check a second later shows it stays there.
        Assert.Equal(new Vector3(57, 30, -15.43f), explosion.transform.position);
        Assert.False(explosion.GetComponent<Rigidbody>().useGravity);
        Engine.Run(1);
        Assert.Equal(new Vector3(57, 30, -15.43f), explosion.transform.position);
    }

    [Fact]
    public void FinalRockHurtsSpidersAndTheBossAndStopsBelowItsFloor()
    {
        Tower t = new Tower();
        SpiderControllerFinal spider = t.Spider("Spider", new Vector3(150, 1, 0));
        // With two health the rock plus one hit kills the spider. The boss, with ten, needs the
        // rock plus nine.
        spider.maxHealth = 2;
        ParticleSystem sparks = Sparks(spider);
        AudioSource spiderRock = Rock<RockTriggerFinal>(new Vector3(150, 4, 0));
        BossController boss = t.Boss(new Vector3(170, 1, 0), 0);
        AudioSource bossRock = Rock<RockTriggerFinal>(new Vector3(170, 4, 0));
        Engine.Run(1);
        Assert.True(spiderRock.isPlaying && bossRock.isPlaying && sparks.isPlaying);
        Hit(spider, 1);
        Assert.False(Alive("Spider"));
        Hit(boss, 9);
        Assert.False(Alive("Boss"));

        Engine.Run(3);
        float stopped = spiderRock.transform.position.y;
        // The final rock is not moved elsewhere: it stops between 10 and 11 below zero with
        // gravity off, and the next second leaves it unchanged.
        Assert.InRange(stopped, -11, -10);
        Assert.False(spiderRock.GetComponent<Rigidbody>().useGravity);
        Engine.Run(1);
        Assert.Equal(stopped, spiderRock.transform.position.y);
    }

    [Fact]
    public void TowerSpidersDieByHealthOrFlippingAndTheLastDeathLetsTheElevatorRise()
    {
        Tower t = new Tower();
        SpiderControllerFinal[] spiders = new SpiderControllerFinal[8];
        // Spiders stand 3 apart along z, and only spider 0 can move.
        for (int i = 0; i < 8; i++)
            spiders[i] = t.Spider("Spider " + i, new Vector3(-50, 1, 3 * i), i == 0 ? 3.5f : 0);
        spiders[1].maxHealth = 2;
        // Turned upside down, spider 2 dies within the first second without being hit.
        spiders[2].transform.eulerAngles = new Vector3(0, 0, 180);
        Engine.Run(1);
        Assert.True(spiders[0].transform.position.x > -47);
        Assert.False(Alive("Spider 2"));
        Hit(spiders[1], 2);
        Assert.False(Alive("Spider 1"));
        // Spider 0 has five health, so four hits leave it alive. The loop below gives it the fifth
        // and five each to spiders 3 to 6, leaving only spider 7.
        Hit(spiders[0], 4);
        Assert.True(Alive("Spider 0"));
        for (int i = 0; i < 7; i++)
            if (i != 1 && i != 2)
                Hit(spiders[i], i == 0 ? 1 : 5);

        // This puts the player on the elevator's boarding trigger. While one spider lives, the
        // elevator must stay at height 0.
        t.player.transform.position = new Vector3(20, 1.5f, 0);
        Engine.Run(1);
        Assert.Equal(0, t.elevator.transform.position.y);
        t.player.transform.position = new Vector3(0, 1, 0);
        Hit(spiders[7], 5);
        t.player.transform.position = new Vector3(20, 1.5f, 0);
        // After the last death, four seconds on board take the elevator to 95 and the player to
        // about 96.5, still 1.5 above its floor.
        Engine.Run(4);
        Assert.Equal(95, t.elevator.transform.position.y);
        Assert.Equal(96.5f, t.player.transform.position.y, 1);
        t.control.reset();
        // Reset now lands the player at the top, so the ride is expected to have moved his spawn
        // point there.
        Assert.Equal(new Vector3(20, 97, 0), t.player.transform.position);
    }

    [Fact]
    public void TowerSpiderBitesWithinOnePlusThreeTimesItsScaleAndHealsWhenThePlayerDies()
    {
        Tower t = new Tower();
        SpiderControllerFinal big = t.Spider("Big", new Vector3(0, 1, 6.5f)), small = t.Spider("Small", new Vector3(0, 1, -6.5f));
        // Bite reach is 1 + 3 × scale. At scale 2 that is 7, which covers Big's 6.5. Small's reach
        // of 4 falls short of its 6.5, so only Big bites.
        big.transform.localScale = new Vector3(2, 2, 2);
        big.maxHealth = 3;
        small.message = Program.UI<Text>("Small's message");
        // Four of the player's five hits are used up, so the next bite kills him.
        for (int i = 0; i < 4; i++)
            t.control.decreaseHealth();
        Engine.Step();
        Hit(big, 2);
        Engine.Run(1.3f);
        Assert.Equal("Ouch!", t.message.text);
        Assert.Equal("", small.message.text);
        Assert.Equal(20, t.player.transform.position.x);
        // Big's three health were restored by the player's death, so two hits leave it alive and a
        // third kills it.
        Hit(big, 2);
        Assert.True(Alive("Big"));
        Hit(big, 1);
        Assert.False(Alive("Big"));
    }

    [Fact]
    public void BossChasesWarnsBlastsHealsWhenThePlayerDiesAndDyingFreesThePrisoner()
    {
        Tower t = new Tower();
        BossController boss = t.Boss(new Vector3(0, 1, 12));
        // Made after the boss, so his Start runs after the boss's, which sends him to target1.
        VillainCharacterControlFinal prisoner = boss.prisoner = Program.Make("Prisoner", new Vector3(5, 1, 6), typeof(VillainCharacterControlFinal)).GetComponent<VillainCharacterControlFinal>();
        prisoner.target1 = t.villain.target1;
        prisoner.target2 = t.villain.target2;
        ParticleSystem fire = boss.GetComponent<ParticleSystem>();
        Engine.Run(2.5f);
        Assert.True(Vector3.Distance(prisoner.transform.position, prisoner.target1.position) < 0.2f);
        Assert.Equal("Feel the wrath of my fire!", t.message.text);
        Vector3 standing = boss.transform.position;
        // The boss chases from z = 12 and halts short of the player, between 2 and 4.
        Assert.InRange(standing.z, 2, 4);
        // The player is left one hit from death, and the boss one hit from death (9 of 10).
        for (int i = 0; i < 4; i++)
            t.control.decreaseHealth();
        Hit(boss, 9);
        // The blast is checked on both sides: no fire and no movement at 2.6 s, but fire,
        // explosion sound and the bite by 2.9 s.
        Engine.Run(2.6f);
        Assert.Equal(standing, boss.transform.position);
        Assert.False(fire.isPlaying);
        Engine.Run(0.3f);
        Assert.True(fire.isPlaying && boss.explosion.isPlaying);
        Assert.Equal("Ouch!", t.message.text);
        Assert.Equal(20, t.player.transform.position.x);

        // The player's death healed the boss, so nine hits leave it alive and the tenth kills it.
        Hit(boss, 9);
        Assert.True(Alive("Boss"));
        Hit(boss, 1);
        Assert.False(Alive("Boss"));
        Assert.True(t.door.GetComponent<Animator>().GetBool("open"));
        // The boss's death releases the prisoner, who then walks from target1 to target2.
        Engine.Run(3);
        Assert.True(Vector3.Distance(prisoner.transform.position, prisoner.target2.position) < 0.2f);
    }
}
