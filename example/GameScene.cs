// The Game scene: the runner, its camera, the managers, the starting hallway with the tutorial on it,
// and the game's prefabs (track pieces, collectibles, effects, local ads), registered once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Make = Example.Build;

namespace Example
{
    /// <summary>
    /// Creates the prefabs that scenes share and builds the Game scene from them. RegisterAssets
    /// fills the static fields with track pieces, collectibles, effects and ad prefabs, and Build
    /// reads those fields, so RegisterAssets must run first. Build makes its root objects through
    /// Build's helpers, so they stay inactive until Wake; it then wires the camera, the particle
    /// and sound managers, the runner with its animator clip table, the game managers, the starting
    /// hallway and the track placers. The private factories produce pieces with slots and
    /// obstacles, self-destroying effects, sound lists, animation clips and potion recipes.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// hallways holds the four obstacle pieces and the two turns, and emptyHallways holds the
        /// single obstacle-free piece.
        /// </summary>
        public static List<GameObject> hallways, emptyHallways, effects;
        /// <summary>
        /// coin and purse feed the collectible placer; collectCoin and collectIngredient are the
        /// effects that ParticlesCollection labels "Coin" and "Ingredient".
        /// </summary>
        public static GameObject coin, purse, collectCoin, collectIngredient;
        /// <summary>
        /// Indexed by IngredientType value 0 to 4, with one prefab per type named after the enum.
        /// </summary>
        public static GameObject[] ingredients;

        public static void RegisterAssets()
        {
            // With a life of 0.5, CollectCoin gets a half-second DelayedDestroy.
            // CollectIngredient, with life 0, loops and gets no DelayedDestroy.
            collectCoin = Effect("CollectCoin", 0.5f, typeof(CFX_AutoDestructShuriken));
            collectIngredient = Effect("CollectIngredient", 0f, typeof(CFX_AutodestructWhenNoChildren));
            // Parented to the prefab object, so copies of the effect carry their own Sparks child
            // with a 0.6 s DelayedDestroy.
            Make.Object("Sparks", collectIngredient.transform, typeof(DelayedDestroy), typeof(CFX_Demo_RandomDirectionTranslate)).GetComponent<DelayedDestroy>().delay = 0.6f;
            // Coin and Purse share the "Collect.Coin" particle label; their ingredient index of 0
            // is stored but goes unused.
            coin = Collectible("Coin", ItemType.Coin, 0, "Coin", "Collect.Coin");
            purse = Collectible("Purse", ItemType.Purse, 0, "Purse", "Collect.Coin");
            // Casting 0 to 4 to IngredientType requires the enum to have those values; each
            // ingredient passes its own index.
            ingredients = Enumerable.Range(0, 5).Select(i => Collectible(((IngredientType)i).ToString(), ItemType.Ingredient, i, "Ingredient", "Collect.Ingredient")).ToArray();

            // Each piece ends 20 m ahead with no turn, followed by slot pairs (x, z): the log
            // piece has slots at (0, 4), (0, 16) and (-2, 16).
            Transform log = Piece("HallwayLog", 0f, 20f, 0f, 0f, 4f, 0f, 16f, -2f, 16f);
            // At 6 m wide and centred on x = 0, the log spans all three lanes (-2, 0, 2), so it
            // has to be jumped.
            Obstacle(log, "Log", TrackColliderType.Low, 0f, 10f, 6f);
            Transform barrier = Piece("HallwayBarrier", 0f, 20f, 0f, 2f, 4f, 0f, 16f);
            Obstacle(barrier, "MagicBarrier", TrackColliderType.High, 0f, 10f, 6f);
            Transform pillars = Piece("HallwayPillars", 0f, 20f, 0f, 2f, 6f, 2f, 14f);
            // Two 1.6 m pillars at x = -2 and x = 0 leave only the x = 2 lane open, which is where
            // this piece's slots lie.
            Obstacle(pillars, "Pillar", TrackColliderType.Tall, -2f, 10f, 1.6f);
            Obstacle(pillars, "Pillar", TrackColliderType.Tall, 0f, 10f, 1.6f);
            Transform fire = Piece("HallwayFire", 0f, 20f, 0f, 0f, 4f, 0f, 16f);
            // The fire blocks alternate sides, x = 2 at z = 7 and x = -2 at z = 14, leaving the
            // centre lane with the slots clear.
            Obstacle(fire, "MagicFire", TrackColliderType.Other, 2f, 7f, 1.6f);
            Obstacle(fire, "MagicFire", TrackColliderType.Other, -2f, 14f, 1.6f);
            hallways = new List<GameObject> { log.gameObject, barrier.gameObject, pillars.gameObject, fire.gameObject, Turn("TurnLeft", -1), Turn("TurnRight", 1) };
            emptyHallways = new List<GameObject> { Piece("HallwayEmpty", 0f, 20f, 0f, -2f, 10f, 0f, 10f, 2f, 10f, 0f, 4f, 0f, 16f).gameObject };
            // Each piece becomes a prefab only after all its children have been added.
            foreach (GameObject hallway in hallways.Concat(emptyHallways))
            {
                Make.Prefab(hallway);
            }

            // Slowmotion is made a prefab through Make.Prefab inside the effects list rather than
            // through Effect, so it gets no ParticleSystem and no DelayedDestroy.
            GameObject slowmotion = Make.Object("Slowmotion", null, typeof(Slowmotion));
            slowmotion.GetComponent<Slowmotion>().tint = new Color(0.3f, 0.5f, 1f, 0.35f);
            slowmotion.GetComponent<Slowmotion>().screenImage = Make.Object("Tint", slowmotion.transform, typeof(Image)).GetComponent<Image>();
            GameObject magnet = Effect("Magnet", 0f, typeof(CFX_AutoRotate));
            magnet.GetComponent<CFX_AutoRotate>().rotation = new Vector3(0f, 90f, 0f);
            // A life of 3 gives a non-looping 3 s system that DelayedDestroy removes after 3 s.
            GameObject pike = Effect("StuntmanPike", 3f, typeof(AnimationControlledParticle));
            AnimationControlledParticle pikeParticle = pike.GetComponent<AnimationControlledParticle>();
            pikeParticle.particle = Make.Object("Pike", pike.transform, typeof(ParticleSystem));
            pikeParticle.cleanupDelay = 2f;
            pikeParticle.trigger = true;
            // Negative lives such as -0.9 and -0.5 give durations of 0.9 and 0.5 without a
            // DelayedDestroy; the order here is the order passed to ParticleEffects.
            effects = new List<GameObject>
            {
                Effect("AssGrindSmoke", -0.9f, typeof(CFX_AutoDestructShuriken)), Effect("LandingSmoke", -0.5f, typeof(CFX_AutoDestructShuriken)),
                Effect("HitSmoke", 1f, typeof(CFX_Demo_RandomDir)), Effect("HitAbsorb", 1f), Effect("ShieldAbsorb", 0.5f),
                Effect("ReviveShield", 0f, typeof(CFX_ShurikenThreadFix), typeof(CFX2_AutoRotate)), magnet,
                Make.Prefab(slowmotion), pike
            };

            // Two ads, matching ads.localAdsCount = 2 in Build, registered under the resource
            // paths "Prefabs/Ads/PictureAd0" and "Prefabs/Ads/PictureAd1".
            for (int i = 0; i < 2; i++)
            {
                GameObject ad = Make.Object("PictureAd" + i, null, typeof(LocalAd));
                ad.GetComponent<LocalAd>().secondsLeft = Make.Object("SecondsLeft", ad.transform, typeof(Text)).GetComponent<Text>();
                Host.RegisterResource("Prefabs/Ads/PictureAd" + i, Make.Prefab(ad));
            }
        }

        /// <summary>
        /// Reads the static prefab fields, so RegisterAssets has to have run; every call creates a
        /// new set of root objects.
        /// </summary>
        public static void Build()
        {
            // Their Start sets the instance that others read in theirs, so they start first.
            GameObject cam = Make.Object("MainCamera", null, typeof(Camera), typeof(ThirdPersonCamera)).At(0f, 5f, -7f);
            // Camera.main finds a camera by this tag.
            cam.tag = "MainCamera";
            ThirdPersonCamera follow = cam.GetComponent<ThirdPersonCamera>();
            // The camera is placed 7 m behind and 5 m above its target and follows the runner once
            // follow.follow is set below.
            follow.distanceAway = 7f;
            follow.distanceUp = 5f;
            follow.smooth = 3f;
            follow.lookAtAngle = 1.5f;
            GameObject particles = Make.Object("ParticleEffects", null, typeof(ParticleEffects));
            particles.GetComponent<ParticleEffects>().effects = effects.Select(e => new LabeledParticle { label = string.Empty, particle = e }).ToList();
            Make.Object("Collect", particles.transform, typeof(ParticlesCollection)).GetComponent<ParticlesCollection>().effects =
                new List<LabeledParticle> { new LabeledParticle { label = "Coin", particle = collectCoin }, new LabeledParticle { label = "Ingredient", particle = collectIngredient } };
            // The planes sit at y = 1, the runner's height.
            GameObject planes = Make.Object("CalibrationPlanes", null, typeof(CalibrationPlanes)).At(0f, 1f, 0f);
            // The lane marks stand ahead: LineChanging takes the offset across the heading, which it misses for a mark level with the runner.
            planes.GetComponent<CalibrationPlanes>().calibrationPlanesList = new[] { -2f, 0f, 2f }.Select((x, i) => Make.Object("Lane" + i, planes.transform).At(x, 0f, 10f)).ToArray();

            Make.Object("CookBook", null, typeof(CookBook)).GetComponent<CookBook>().recipes = Recipes();
            GameObject sounds = Make.Object("SoundManager", null, typeof(SoundManager));
            SoundManager soundManager = sounds.GetComponent<SoundManager>();
            soundManager.gameMusic = Music(sounds.transform, "GameMusic", 0.5f);
            soundManager.menuMusic = Music(sounds.transform, "MenuMusic", 0.7f);
            // Each entry has the form "Name:seconds": "Coin:0.2" becomes a clip named "Coin" that
            // is 0.2 s long.
            soundManager.sounds = Sounds("Line:0.3 Slide:0.6 Land:0.3 Gasp:0.5 Dying:1.5 LevelUp:1.2 QuestComplete:1.2 PotionEquipped:0.4 PotionDeequipped:0.4 Coin:0.2 Purse:0.4 Ingredient:0.3 Click:0.1");
            foreach (string collection in new[] { "Jumps Jump1:0.4 Jump2:0.4", "HitGeneric Hit1:0.4 Hit2:0.4", "HitWood Wood1:0.5 Wood2:0.5", "HitMagic Magic1:0.6" })
            {
                // Splitting with a count of 2 cuts only at the first space: "Jumps Jump1:0.4
                // Jump2:0.4" gives "Jumps" and "Jump1:0.4 Jump2:0.4". The first part names the
                // collection object, and HitWood and HitMagic match the names that Obstacle stores
                // in hitSoundCollection.
                string[] parts = collection.Split(new[] { ' ' }, 2);
                Make.Object(parts[0], sounds.transform, typeof(SoundsCollection)).GetComponent<SoundsCollection>().sounds = Sounds(parts[1]);
            }

            // The runner stands at y = 1, so its Feet child at -1 sits at ground level.
            GameObject runner = Make.Object("Runner", null, typeof(CapsuleCollider), typeof(Rigidbody), typeof(LineChanging), typeof(CharacterController),
                typeof(Animator), typeof(CharacterHitPoints), typeof(CharacterAnimations), typeof(CharacterEffects), typeof(CharacterReviver),
                typeof(CharacterStats), typeof(StatisticsTracker)).At(0f, 1f, 0f);
            runner.tag = "Player";
            // The camera is created before the runner, so its target can only be set here.
            follow.follow = runner.transform;
            runner.GetComponent<CapsuleCollider>().radius = 0.4f;
            runner.GetComponent<Animator>().runtimeAnimatorController = RunnerAnimations();
            Make.Object("Feet", runner.transform).At(0f, -1f, 0f);
            Make.Object("ParticleAnchor", runner.transform).At(0f, 0.5f, 0.3f);
            Make.Object("Lantern", runner.transform, typeof(Animation), typeof(AnimatedItemControler));
            Make.Object("Cape", runner.transform, typeof(Animation), typeof(AnimatedItemControler)).GetComponent<AnimatedItemControler>().PauseAnimation = true;
            // The shadow is a separate root placed 0.01 m above the ground and pointed at the
            // runner's transform.
            Make.Object("Shadow", null, typeof(ShadowProjection)).At(0f, 0.01f, 0f).GetComponent<ShadowProjection>().Character = runner.transform;

            GameObject managers = Make.Object("GameManager", null, typeof(GameManager), typeof(InputInterpreter), typeof(CharacterInventory), typeof(DifficultyScaler),
                typeof(QuestController), typeof(HighscoresManager), typeof(TotalStatisticsTracker), typeof(SettingsManager), typeof(UnityAnalyticsIntegration));
            DifficultyScaler scaler = managers.GetComponent<DifficultyScaler>();
            scaler.minSpeed = 6f;
            scaler.easiestEmptyHallwaysInterval = 2;
            scaler.hardestEmptyHallwaysInterval = 5;
            AdsManager ads = Make.Object("AdsManager", null, typeof(AdsManager)).GetComponent<AdsManager>();
            // Two local ads matching the two PictureAd prefabs registered in RegisterAssets, each
            // lasting 5.
            ads.localAdsCount = 2;
            ads.localAdDuration = 5;

            // The starting hallway is built first so that its NextSlotDummy can become the
            // placer's first slot.
            GameObject start = StartingSetup();
            GameObject track = Make.Object("Track", null, typeof(PrefabPlacer), typeof(CollectiblePlacer));
            PrefabPlacer placer = track.GetComponent<PrefabPlacer>();
            // ToList hands the placer its own copies of the lists.
            placer.hallwayPrefabs = hallways.ToList();
            placer.emptyHallwayPrefabs = emptyHallways.ToList();
            placer.nextSlotDummy = start.transform.FindChild("NextSlotDummy").gameObject;
            CollectiblePlacer collectibles = track.GetComponent<CollectiblePlacer>();
            // Coins come up with chance 0.9 and purses with 0.1, both at alchemy level 0.
            collectibles.goldholderPrefabs = new List<CollectiblePrefabWithChance> { Chance(coin, 0, 0.9f), Chance(purse, 0, 0.1f) };
            // The required level is 1 for i < 2 and 2i - 1 otherwise, so the ingredients need
            // levels 1, 1, 3, 5 and 7. Their chances of 0.35, 0.3, 0.15, 0.12 and 0.08 add up to
            // 1.
            collectibles.ingredientPrefabs = new[] { 0.35f, 0.3f, 0.15f, 0.12f, 0.08f }.Select((c, i) => Chance(ingredients[i], i < 2 ? 1 : 2 * i - 1, c)).ToList();

            Make.Object("MenuUILoader", null, typeof(MenuUILoader));
        }

        // The scene's own first hallway: 60 m straight, a right turn, 20 m on. The tutorial's triggers
        // stand on it with their obstacles as children, so these go when TutorialController hides them.
        static GameObject StartingSetup()
        {
            // With no slots, the end lies at (23, 0, 63) with yaw 90, which is past the right turn
            // at z = 63.
            Transform start = Piece("StartingSetup", 23f, 63f, 90f);
            start.gameObject.AddComponent<StartingSetupCleanup>();
            // A direction of 1 puts the side wall at x = -3.5, on the left.
            Crossing(start, 63f, 1);
            // Each obstacle stands 6 m past its trigger in the trigger's own frame: the Left
            // trigger at z = 10 has a pillar in the centre lane, and the Right trigger at z = 24
            // has one at x = -2.
            Obstacle(Tutorial(start, TutorialTrigger.RequiredInput.Left, 10f), "Pillar", TrackColliderType.Tall, 0f, 6f, 1.6f);
            Obstacle(Tutorial(start, TutorialTrigger.RequiredInput.Right, 24f), "Pillar", TrackColliderType.Tall, -2f, 6f, 1.6f);
            Obstacle(Tutorial(start, TutorialTrigger.RequiredInput.Jump, 38f), "Log", TrackColliderType.Low, 0f, 3.6f, 6f);
            Obstacle(Tutorial(start, TutorialTrigger.RequiredInput.Slide, 47f), "MagicBarrier", TrackColliderType.High, 0f, 3.5f, 6f);
            Tutorial(start, TutorialTrigger.RequiredInput.Room, 61f);
            // The last trigger stands at x = 10 beyond the turn, so Tutorial rotates it by 90
            // degrees.
            Tutorial(start, TutorialTrigger.RequiredInput.Tonic, 63f, 10f).GetComponent<TutorialTrigger>().isLast = true;
            return start.gameObject;
        }

        // Across the lanes; past the turn (x > 0) it stands across the lanes along x.
        static Transform Tutorial(Transform parent, TutorialTrigger.RequiredInput input, float z, float x = 0f)
        {
            // The yaw is 90 whenever x is non-zero, so the 6 m width of the box then runs along z,
            // across the lanes after the turn.
            GameObject go = Make.Object("Tutorial" + input, parent, typeof(BoxCollider), typeof(TutorialTrigger)).At(x, 0f, z, x == 0f ? 0f : 90f);
            go.GetComponent<TutorialTrigger>().requiredInput = input;
            Trigger(go, 6f, 1f);
            return go.transform;
        }

        // A piece of track: its end (NextSlotDummy, where the next piece goes) and its collectible slots (x, z pairs).
        static Transform Piece(string name, float nextX, float nextZ, float nextYaw, params float[] slots)
        {
            Transform piece = Make.Object(name, null).transform;
            Make.Object("NextSlotDummy", piece).At(nextX, 0f, nextZ, nextYaw);
            // Slot values are read two at a time, and each slot is placed at a height of 1.
            for (int i = 0; i < slots.Length; i += 2)
            {
                Make.Object("CollectibleSlot", piece).At(slots[i], 1f, slots[i + 1]);
            }
            return piece;
        }

        // 10 m straight, then a crossing that turns to the side `direction`.
        static GameObject Turn(string name, int direction)
        {
            // The end is at (3 × direction, 0, 13) with yaw 90 × direction, so a left turn ends at
            // (-3, 0, 13) facing -90; there is one slot at (0, 5).
            Transform piece = Piece(name, 3f * direction, 13f, 90f * direction, 0f, 5f);
            Crossing(piece, 13f, direction);
            return piece.gameObject;
        }

        // The turn area centred at z, and walls ahead and on the wrong side that kill at once.
        static void Crossing(Transform piece, float z, int direction)
        {
            GameObject area = Make.Object("TurnArea", piece, typeof(BoxCollider)).At(0f, 0f, z);
            area.tag = "Turn";
            Trigger(area, 6f, 6f);
            // The dead end stands 3.5 m past the centre of the crossing, and the side wall stands
            // on the side away from the turn, rotated 90 degrees to face across.
            Obstacle(piece, "DeadEnd", TrackColliderType.Tall, 0f, z + 3.5f, 7f).GetComponent<TrackCollider>().instadDeath = true;
            Obstacle(piece, "SideWall", TrackColliderType.Tall, -3.5f * direction, z, 6f, 90f).GetComponent<TrackCollider>().instadDeath = true;
        }

        static void Trigger(GameObject go, float width, float depth)
        {
            BoxCollider box = go.GetComponent<BoxCollider>();
            box.isTrigger = true;
            // With its centre 2 m up and a height of 6, the box spans from 1 m below to 5 m above
            // the object.
            box.center = new Vector3(0f, 2f, 0f);
            box.size = new Vector3(width, 6f, depth);
        }

        // Low: jump over; High: slide under; Tall and Other: change the lane.
        static GameObject Obstacle(Transform parent, string name, TrackColliderType type, float x, float z, float width, float yaw = 0f)
        {
            // Low and Tall obstacles are physical, so they get the "PhysicalTrap" tag and the
            // "HitWood" sounds; High and Other ones get "NonphysicalTrap" and "HitMagic".
            bool physical = type == TrackColliderType.Low || type == TrackColliderType.Tall;
            // Low spans 0 to 0.8 m, High spans 1.3 to 4 m, and the rest span 0 to 4 m. For High,
            // the object sits at 2.65 m and the box is 2.7 m tall.
            float bottom = type == TrackColliderType.High ? 1.3f : 0f, top = type == TrackColliderType.Low ? 0.8f : 4f;
            GameObject go = Make.Object(name, parent, typeof(BoxCollider), typeof(TrackCollider)).At(x, (bottom + top) / 2f, z, yaw);
            go.tag = physical ? "PhysicalTrap" : "NonphysicalTrap";
            // Every obstacle box is 0.5 m deep, and its vertical extent matches bottom to top
            // because the object sits at their midpoint.
            go.GetComponent<BoxCollider>().size = new Vector3(width, top - bottom, 0.5f);
            go.GetComponent<TrackCollider>().type = type;
            go.GetComponent<TrackCollider>().hitSoundCollection = physical ? "HitWood" : "HitMagic";
            return go;
        }

        static GameObject Collectible(string name, ItemType type, int ingredient, string sound, string particle)
        {
            GameObject go = Make.Object(name, null, typeof(SphereCollider), typeof(Collectible));
            go.GetComponent<SphereCollider>().isTrigger = true;
            Collectible collectible = go.GetComponent<Collectible>();
            collectible.type = type;
            collectible.ingredientType = (IngredientType)ingredient;
            collectible.collectSound = sound;
            collectible.collectParticle = particle;
            return Make.Prefab(go);
        }

        static CollectiblePrefabWithChance Chance(GameObject prefab, int level, float chance)
        {
            return new CollectiblePrefabWithChance { prefab = prefab, requiredAlchemyLevel = level, chance = chance };
        }

        // A particle effect that goes by itself: after `life` seconds, or (negative) when its particles end.
        static GameObject Effect(string name, float life, params Type[] helpers)
        {
            // ParticleSystem is always added first, with any helper types after it.
            GameObject go = Make.Object(name, null, new[] { typeof(ParticleSystem) }.Concat(helpers).ToArray());
            ParticleSystem particle = go.GetComponent<ParticleSystem>();
            // A life of 0 loops with a duration of 0. A positive life sets the duration and adds a
            // DelayedDestroy. A negative life such as -0.9 sets a duration of 0.9 and adds no
            // destroy.
            particle.loop = life == 0f;
            particle.duration = Math.Abs(life);
            if (life > 0f)
            {
                go.AddComponent<DelayedDestroy>().delay = life;
            }
            return Make.Prefab(go);
        }

        static AudioSource Music(Transform parent, string name, float volume)
        {
            AudioSource source = Make.Object(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
            // Each theme is a 120 s looping clip named after its object, for example
            // "GameMusicTheme".
            source.clip = new AudioClip(name + "Theme", 120f);
            source.loop = true;
            source.volume = volume;
            return source;
        }

        // "Name:length ..." as sounds labelled by their clips' names (the managers fill empty labels in).
        static List<LabeledSound> Sounds(string list)
        {
            // Lengths are parsed in the invariant culture, so "0.2" reads the same under any
            // locale.
            return list.Split(' ').Select(s => s.Split(':')).Select(s => new LabeledSound { label = string.Empty, clip = new AudioClip(s[0], float.Parse(s[1], CultureInfo.InvariantCulture)) }).ToList();
        }

        // The clips move the runner's height, collider, speed and camera; jump and slide send their
        // events, and the start (also after a revive) ends the revive.
        static RuntimeAnimatorController RunnerAnimations()
        {
            // StartRun is fired by the "Start" trigger and ramps SpeedMultiplier from 0 to 1 over
            // 0.5 s before moving on to Run, ending the revive at its last moment.
            AnimatorClip start = Clip("Base.StartRun", 0.5f, "Start", "Base.Run", 0f, Make.Curve("SpeedMultiplier", 0f, 0f, 0.5f, 1f));
            start.events.Add(Make.Event(0.5f, "OnReviveEnded"));
            // The jump peaks at a height of 1 at 0.45 s and lands at 0.9 s, while the camera rises
            // half as much.
            AnimatorClip jump = Clip("Base.Jump", 0.9f, "Jump", "Base.Run", 1f, Make.Curve("Height", 0f, 0f, 0.45f, 1f, 0.9f, 0f), Make.Curve("CameraHeight", 0f, 0f, 0.45f, 0.5f, 0.9f, 0f));
            jump.events.Add(Make.Event(0f, "OnJump"));
            // The slide holds a height of -0.25 and a collider height of 0.25 until 0.8 s, then
            // returns both to 0 by 0.9 s.
            AnimatorClip slide = Clip("Base.Slide", 0.9f, "Slide", "Base.Run", 1f, Make.Curve("Height", 0f, -0.25f, 0.8f, -0.25f, 0.9f, 0f), Make.Curve("ColliderHeight", 0f, 0.25f, 0.8f, 0.25f, 0.9f, 0f));
            slide.events.Add(Make.Event(0f, "OnSlide"));
            // The entry state is Idle. Death and Idle have no next state and a speed of 0, and Run
            // repeats itself at speed 1. Hit drives BackSpeed up to 2 at 0.2 s and back to 0 at
            // 0.4 s.
            return Make.Animations("Base.Idle", Clip("Base.Death", 1f, "Die", null, 0f), start, Clip("Base.Idle", 1f, "Idle", null, 0f),
                Clip("Base.Hit", 0.4f, "Hit", "Base.Run", 1f, Make.Curve("BackSpeed", 0f, 0f, 0.2f, 2f, 0.4f, 0f)), jump, slide, Clip("Base.Run", 1f, null, "Base.Run", 1f));
        }

        // Parameters that a clip does not move stay flat (speed multiplier `speed`, the rest 0).
        static AnimatorClip Clip(string state, float length, string trigger, string next, float speed, params AnimatorCurve[] curves)
        {
            AnimatorClip clip = Make.Clip(state, length, trigger, next);
            clip.curves.AddRange(curves);
            // Each clip ends up with a curve for all five parameters.
            foreach (string parameter in new[] { "SpeedMultiplier", "Height", "ColliderHeight", "BackSpeed", "CameraHeight" })
            {
                if (!clip.curves.Exists(c => c.parameter == parameter))
                {
                    // A single key at time 0 gives a flat curve.
                    clip.curves.Add(Make.Curve(parameter, 0f, parameter == "SpeedMultiplier" ? speed : 0f));
                }
            }
            return clip;
        }

        // Brews in three strengths, tonics in one: class, required level, then ingredient, quantity pairs.
        static List<Potion> Recipes()
        {
            var recipes = new List<Potion>();
            string[] brews = { "Stoneskin", "Catpaw", "DwarvenGreed", "UnbreakableWill", "AlchemicInsight" };
            for (int b = 0; b < brews.Length; b++)
            {
                for (int s = 1; s <= 3; s++)
                {
                    // The level is 1 + b + 3(s - 1), so Stoneskin needs 1, 4 and 7. The needs are
                    // ingredient b × (2s + 1), ingredient (b + 1) % 5 × (s - 1), and ingredient (b
                    // + 2) % 5 × 2 at strength 3 only. For example, Catpaw at s = 2 needs level 5
                    // with ingredient 1 × 5 and ingredient 2 × 1.
                    recipes.Add(Potion("Item_" + brews[b] + "Brew", PotionType.Brew, s, 1 + b + 3 * (s - 1), b, 2 * s + 1, (b + 1) % 5, s - 1, (b + 2) % 5, s == 3 ? 2 : 0));
                }
            }
            foreach (string tonic in new[] { "LesserShielding 1 0 2 1 1", "LesserRegeneration 1 0 3", "Magnet 2 1 3 0 2", "Shielding 3 0 3 2 2", "StuntmanPike 4 1 2 2 2",
                "Regeneration 5 0 4 3 1", "Timebending 6 2 3 3 2", "GreaterShielding 8 2 3 3 2 4 1", "PhilosophersStone 10 1 5 3 3 4 3" })
            {
                // Skip(1) drops the name: "Magnet 2 1 3 0 2" gives level 2, then ingredient 1 × 3
                // and ingredient 0 × 2.
                int[] n = tonic.Split(' ').Skip(1).Select(int.Parse).ToArray();
                recipes.Add(Potion("Item_" + tonic.Split(' ')[0] + "Tonic", PotionType.Tonic, 1, n[0], n.Skip(1).ToArray()));
            }
            return recipes;
        }

        static Potion Potion(string type, PotionType subtype, int strength, int level, params int[] needs)
        {
            // The class named by type, such as "Item_StoneskinBrew", is looked up in Potion's
            // assembly and created with its parameterless constructor; a name that matches no
            // class makes this throw.
            Potion potion = (Potion)Activator.CreateInstance(typeof(Potion).Assembly.GetType(type));
            // A running h × 31 + c over the characters, starting from 7, which wraps around on
            // overflow; it only feeds the tint.
            int hash = type.Aggregate(7, (h, c) => h * 31 + c);
            // Substring(5) drops the "Item_" prefix.
            potion.itemName = type.Substring(5);
            potion.potionBaseClass = type;
            potion.subtype = subtype;
            potion.strength = strength;
            // The three lowest bytes of the hash become red, green and blue; masking with 255
            // keeps each in the range 0 to 255 even when the hash is negative.
            potion.tint = new Color((hash & 255) / 255f, (hash >> 8 & 255) / 255f, (hash >> 16 & 255) / 255f);
            potion.icon = Make.Sprite("icon_" + potion.itemName);
            potion.liquidIcon = Make.Sprite("liquid_" + potion.itemName);
            potion.recipe = new Recipe { requiredLevel = level, requirements = new List<IngredientWithQuantity>() };
            for (int i = 0; i < needs.Length; i += 2)
            {
                // Pairs with a quantity of 0 are left out, so a brew at strength 1 lists only its
                // first ingredient.
                if (needs[i + 1] > 0)
                {
                    potion.recipe.requirements.Add(new IngredientWithQuantity((IngredientType)needs[i], needs[i + 1]));
                }
            }
            return potion;
        }
    }
}
