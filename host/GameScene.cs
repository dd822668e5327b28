/*
 * The host's part: the Game scene, built in code (what Unity keeps in the scene file). The camera
 * with its shake and background flash, the object pool (bullets, each mode's alien, the explosions),
 * the ship and its shield, the walls and cull triggers, the starfields, the canvas (score, popups,
 * dialogue, warning, unlock popup, power bar, start prompt, game-over screen) and the prefabs the
 * spawners make (power-ups, the shield dropper, the boss). Objects are made in the order their Awake
 * calls read each other: the pool before the ship, and GameController last, since its Awake reads
 * the pool, the ship, the score counter, the dialogue box and the escape button.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using static Host.TitleScene;

namespace Host
{
    public static class GameScene
    {
        const int DropperLayer = 8, CullLayer = 9, DropperCullLayer = 10;

        public static void Build()
        {
            Assets a = Scenes.Assets;
            Camera camera = BuildCommon();
            GameObject cameraObject = camera.gameObject;
            FlashBackground flash = Comp<FlashBackground>(cameraObject, "cam", camera);
            Comp<SetSpriteColourByIndex>(cameraObject, "spriteType", "Background", "cameras", new[] { camera }, "flashBackgrounds", new[] { flash });
            Camera canvasCamera = Obj("CanvasCamera").Add<Camera>();
            Comp<TATEModeManager>(Obj("TATEModeManager"));
            GameObject events = Obj("EventSystem");
            events.Add<EventSystem>();
            events.Add<StandaloneInputModule>();

            GameObject jukebox = Obj("Jukebox");
            Comp<Jukebox>(jukebox, "playOnStart", false, "music", Clip("MainMusic"), "bossMusic", Clip("BossMusic"),
                "cMusicPlayerMain", Music(jukebox.transform, "MusicMain", null), "cMusicPlayerBoss", Music(jukebox.transform, "MusicBoss", null));
            Comp<EdgeDithering>(Obj("EdgeDithering")).gameObject.Add<SpriteRenderer>();

            ObjectPooler.Pool[] bullets = BulletPools(16);
            ObjectPooler.Pool[] pools =
            {
                bullets[0], bullets[1], bullets[2], bullets[3], bullets[4],
                AlienPool(PoolObjectType.AlienNormal, 1, -0.05f), AlienPool(PoolObjectType.AlienCoinGrab, 0, -0.04f),
                AlienPool(PoolObjectType.AlienOnslaught, 1, -0.07f),
                EffectPool(PoolObjectType.AlienExplosion, true), EffectPool(PoolObjectType.AlienBottomExplosion, false),
            };
            Comp<ObjectPooler>(Obj("ObjectPooler"), "pools", pools, "topUpAmount", 4);

            // The escape button goes before the ship: at the start prompt its Update sees Escape
            // before the ship's input takes the same key as the first press.
            GameObject escape = Obj("EscapeButton");
            Comp<EscapeButton>(escape, "output", Comp<ButtonOutput_LoadLevel>(escape, "levelToLoad", "Title", "savePlayerPrefs", true));
            Player player = BuildPlayer(new Vector3(0f, -3.5f, 0f));
            player.enabled = false;
            GameObject ship = player.gameObject;
            Transform laser = ship.transform.Find("Laser");
            laser.tag = "Laser";
            laser.gameObject.Add<BoxCollider>().size = new Vector3(0.4f, 15f, 1f);
            ObjectDeath death = Comp<ObjectDeath>(ship, "deadlyTags", new[] { "Enemy", "Vomit", "InstantDeath" }, "spawnPrefab", PlayerExplosion(),
                "shakeCamera", true, "playSound", Clip("PlayerDeath"), "disableObjects", new[] { laser.gameObject }, "objectType", "Player", "cPlayer", player);
            GameObject shieldObject = Obj("PlayerShield", ship.transform);
            BoxCollider shieldCollider = shieldObject.Add<BoxCollider>();
            shieldCollider.size = new Vector3(1.2f, 1.2f, 1f);
            shieldCollider.enabled = false;
            SpriteRenderer shieldSprite = shieldObject.Add<SpriteRenderer>();
            shieldSprite.enabled = false;
            Comp<SetSpriteColourByIndex>(shieldObject, "spriteType", "Shield", "spriteRenderers", new[] { shieldSprite });
            ParticleSystem shieldParticles = Particles(shieldObject, "ShieldParticles", 0.5f, false);
            Comp<PlayerShield>(shieldObject, "cAnimator", shieldObject.Add<Animator>(), "cCollider", shieldCollider, "cSpriteRenderer", shieldSprite,
                "cParticles", shieldParticles, "cFlashComponent", Comp<FlashComponent>(shieldObject, "flashOnEnable", false, "flashTimeOn", 0.1f,
                "flashTimeOff", 0.1f, "flashRenderer", true, "cRenderer", shieldSprite), "cPlayerCollision", ship.GetComponent<BoxCollider>(),
                "cPlayerObjectDeath", death, "soundOnActivate", Clip("ShieldOn"), "soundOnHit", Clip("ShieldHit")).enabled = false;

            // The walls close in from the sides (their inner edges at x = ±4) after a warning at the
            // edges of the field; the cull triggers take what leaves the field above and below.
            GameObject walls = Obj("WallController");
            GameObject warnings = Obj("Warnings", walls.transform);
            Comp<WallController>(walls, "wallLeft", Wall(walls.transform, "WallLeft", -14f), "wallRight", Wall(walls.transform, "WallRight", 14f),
                "warningParent", warnings, "warningLeft", Warning(warnings.transform, "WarningLeft", -4f),
                "warningRight", Warning(warnings.transform, "WarningRight", 4f), "wallAppearSound", Clip("WallAppear"));
            // The shield dropper's layer meets only its own bottom cull, where it is a missed shield;
            // the aliens' bottom cull returns them to their pool (the project's collision matrix).
            Comp<ObjectCullTrigger>(Cull("CullTop", 11f), "cullBullets", true);
            Comp<ObjectCullTrigger>(Cull("CullBottom", -6f), "cullEnemies", true, "cullPowerups", true, "cullShields", true).gameObject.layer = CullLayer;
            Comp<ObjectCullTrigger>(Cull("CullBottomShieldDropper", -6f), "cullEnemies", true,
                "enemyCullCountsAsShieldMissed", true).gameObject.layer = DropperCullLayer;
            Physics.IgnoreLayerCollision(DropperLayer, CullLayer);
            Physics.IgnoreLayerCollision(DropperCullLayer, 0);
            ParticleSystem slowStars = Particles(null, "StarsSlow", 1f, true);
            ParticleSystem fastStars = Particles(null, "StarsFast", 1f, true);
            ParticleSystem.MainModule fastMain = fastStars.main;
            fastMain.playOnAwake = false;
            Comp<SetSpriteColourByIndex>(slowStars.gameObject, "spriteType", "Effect", "particleSystems", new[] { slowStars, fastStars });

            GameObject canvas = Obj("Canvas", null, true);
            canvas.Add<Canvas>();
            BuildCanvas(canvas.transform, a, camera, canvasCamera, out GameObject tapToStart);

            GameObject controller = Obj("GameController");
            Comp<ShieldSpawner>(controller, "shieldDropperPrefab", ShieldDropper(), "spawnSound", Clip("DropperAppear")).enabled = false;
            Comp<Hyperdrive>(controller, "slowStarfield", slowStars, "fastStarfield", fastStars, "hyperdriveSound", Clip("Hyperdrive")).enabled = false;
            Comp<TimeoutReturnToTitle>(controller).enabled = false;
            Comp<EnemySpawner>(controller, "spawnSounds", new[] { Clip("AlienSpawn1"), Clip("AlienSpawn2") }, "bossPrefab", BossPrefab()).enabled = false;
            Comp<PowerupSpawner>(controller, "powerupPrefab", PowerupPrefab("Powerup", "Weapon"), "spawnSound", Clip("PowerupAppear")).enabled = false;
            Comp<ScoreManager>(controller);
            Comp<NameManager>(controller, "namePartsA", a.NamePartsA, "namePartsB", a.NamePartsB, "namePartsC", a.NamePartsC);
            Comp<GameController>(controller, "settingsNormal", a.ModeNormal, "settingsCoinGrab", a.ModeCoinGrab, "settingsOnslaught", a.ModeOnslaught,
                "greetingsLines", a.Greetings, "nextSectorLines", a.NextSector, "gameOverGoodLines", a.GameOverGood, "gameOverBadLines", a.GameOverBad,
                "gameOverGoodLinesSpecialEvent", a.GameOverGoodEvent, "gameOverBadLinesSpecialEvent", a.GameOverBadEvent, "tapToStartObject", tapToStart);
        }

        /// <summary>
        /// The canvas: score counter, popups, warning, unlock popup, power bar, dialogue box, start
        /// prompt (returned, off until GameController shows it) and the game-over screen.
        /// </summary>
        static void BuildCanvas(Transform canvas, Assets a, Camera camera, Camera canvasCamera, out GameObject tapToStart)
        {
            GameObject scores = Obj("ScoreCounter", canvas, true);
            GameObject background = Off(Image(scores.transform, "BackgroundOnEnd").gameObject);
            UnityEngine.UI.Text header = Text(scores.transform, "ScoreHeader", "GAMEPLAY_Score");
            UnityEngine.UI.Text score = Text(scores.transform, "Score", null);
            UnityEngine.UI.Text scoreFinal = Text(scores.transform, "FinalScore", null);
            GameObject sectorGroup = Obj("Sector", scores.transform, true);
            UnityEngine.UI.Text sectorLabel = Text(sectorGroup.transform, "Label", "GAMEPLAY_Sector");
            UnityEngine.UI.Text sector = Text(sectorGroup.transform, "Number", null);
            GameObject details = Obj("FinalDetails", scores.transform, true);
            UnityEngine.UI.Text finalSector = Text(details.transform, "SectorBonus", null);
            UnityEngine.UI.Text multiplier = Text(details.transform, "Multiplier", null);
            SetSpriteColourByIndex[] colourers =
            {
                Comp<SetSpriteColourByIndex>(header.gameObject, "spriteType", "Effect", "uiTexts", new[] { header, score, sectorLabel, sector }),
                Comp<SetSpriteColourByIndex>(scoreFinal.gameObject, "spriteType", "Effect", "uiTexts", new[] { scoreFinal, finalSector, multiplier }),
            };
            Comp<ScoreCounter>(scores, "backgroundOnEnd", background, "textColourers", colourers, "scoreText", score, "scoreTextFinal", scoreFinal,
                "scoreHeader", header.gameObject, "scoreAnimation", score.gameObject.Add<Animation>(), "sectorText", sector,
                "sectorAnimation", sector.gameObject.Add<Animation>(), "sectorGroup", sectorGroup, "finalSectorText", finalSector,
                "finalMultiplierText", multiplier, "finalDetailsGroup", details, "cycler", Comp<CycleThroughObjectsOnTimer>(details, "cycleDelay", 1.5f,
                "objectList", new[] { finalSector.gameObject, multiplier.gameObject }));

            GameObject popups = Obj("GameplayText", canvas, true);
            Comp<GameplayText>(popups, "powerupTextAnim", Popup(popups.transform, "Powerup"), "powerupTextRect", popups.transform.Find("Powerup"),
                "missTextAnim", Popup(popups.transform, "PowerupMissed"), "missTextRect", popups.transform.Find("PowerupMissed"),
                "hyperdriveTextAnim", Popup(popups.transform, "Hyperdrive"), "shieldTextAnim", Popup(popups.transform, "Shield"),
                "shieldTextRect", popups.transform.Find("Shield"), "shieldHitTextAnim", Popup(popups.transform, "ShieldHit"),
                "shieldHitTextRect", popups.transform.Find("ShieldHit"));
            GameObject warning = Obj("WarningSign", canvas, true);
            Comp<WarningSign>(warning, "warningObject", Text(warning.transform, "Warning", "GAMEPLAY_Warning").gameObject);
            GameObject unlock = Obj("UnlockPopup", canvas, true);
            GameObject unlockPanel = Obj("Panel", unlock.transform, true);
            Comp<UnlockPopup>(unlock, "popupObject", unlockPanel, "popupText", Text(unlockPanel.transform, "Text", null));
            GameObject bar = Obj("PlayerWeaponBar", canvas, true);
            Comp<PlayerWeaponBar>(bar, "cAnimator", bar.Add<Animator>());
            Image(bar.transform, "PowerBar");

            GameObject dialogue = Obj("Dialogue", canvas, true);
            UnityEngine.UI.Image pilot = Image(dialogue.transform, "Pilot");
            Comp<DialogueManager>(dialogue, "cImage", pilot, "cAnimator", pilot.gameObject.Add<Animator>(), "cText", Text(dialogue.transform, "Line", null),
                "textBackground", Image(dialogue.transform, "TextBackground"), "textBorder", Image(dialogue.transform, "TextBorder"),
                "typewriterSound", Clip("Typewriter"));

            tapToStart = Obj("TapToStart", canvas, true);
            UnityEngine.UI.Text prompt = Text(tapToStart.transform, "Prompt", null);
            Comp<ChangeTextByPlatform>(prompt.gameObject, "cText", prompt, "useLocalisedText", true, "tokenOnDesktop", "TITLE_PressStart_Desktop",
                "tokenOnSpecialEvent", "TITLE_PressStart_SpecialEvent", "tokenOnMobile", "TITLE_PressStart_Mobile", "tokenOnWeb", "TITLE_PressStart_Web");
            Comp<PressToStartButton>(tapToStart, "cAnimator", tapToStart.Add<Animator>());
            tapToStart.SetActive(false);

            BuildGameOver(canvas, camera, canvasCamera);
        }

        /// <summary>
        /// The game-over screen: the ten-line high-score table (off until shown, with its tune), the
        /// input that skips the reveal, and the buttons (off until the reveal ends): Retry, Title,
        /// Share and the plus icon, with Escape pressing Title.
        /// </summary>
        static void BuildGameOver(Transform canvas, Camera camera, Camera canvasCamera)
        {
            GameObject screen = Obj("GameOver", canvas, true);
            GameObject table = Obj("HighScores", screen.transform, true);
            Text(table.transform, "Header", "GAMEOVER_HighScores");
            AudioSource tune = table.Add<AudioSource>();
            tune.clip = Clip("GameOverTune");
            Comp<PlaySoundOnAwake>(table, "preventPlayIfAttractModeMuted", true, "cAudioSource", tune);
            UnityEngine.UI.Text[] names = new UnityEngine.UI.Text[10];
            UnityEngine.UI.Text[] kills = new UnityEngine.UI.Text[10];
            GameObject[] lines = new GameObject[20];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = Line(table.transform, "Name" + i);
                kills[i] = Line(table.transform, "Score" + i);
                lines[2 * i] = names[i].gameObject;
                lines[2 * i + 1] = kills[i].gameObject;
            }
            table.SetActive(false);

            GameObject buttons = Off(Obj("Buttons", screen.transform, true));
            ButtonObject retry = Button(buttons.transform, "Retry", "BUTTON_LABEL_Retry");
            Out<ButtonOutput_LoadLevel>(retry, "levelToLoad", "Game", "savePlayerPrefs", true);
            ButtonObject title = Button(buttons.transform, "Title", "BUTTON_LABEL_Menu");
            ButtonOutput_LoadLevel toTitle = Out<ButtonOutput_LoadLevel>(title, "levelToLoad", "Title", "savePlayerPrefs", true);
            ButtonObject share = Button(buttons.transform, "Share", "BUTTON_LABEL_Share");
            ButtonObject plus = Button(buttons.transform, "Plus", null);
            GameObject[] hidden = { retry.gameObject, title.gameObject, plus.gameObject };
            GameObject cameraFlash = Off(Image(screen.transform, "CameraFlash").gameObject);
            Out<ButtonOutput_Share>(share, "alsoSaveScreenshot", true, "disableBeforeCapture", hidden, "enableAfterCapture", hidden,
                "cImage", share.icon, "highScoreTable", table.transform, "highScoreObjects", lines,
                "cShareScore", Comp<ShareScore>(share.gameObject, "gameCamera", camera, "canvasCamera", canvasCamera),
                "cameraFlashSound", Clip("CameraFlash"), "cameraFlashObject", cameraFlash);
            // Its outputs are listed, as in the inspector: the rate icon replaces the first before the buttons first show.
            plus.Set("outputs", new ButtonOutput[] { Out<ButtonOutput_InAppPurchase>(plus, "productID", "bonus_content") });
            FlashComponent plusFlash = Comp<FlashComponent>(plus.icon.gameObject, "flashImage", true, "cImage", plus.icon);
            plusFlash.enabled = false;
            PlusMenuIcon plusIcon = Comp<PlusMenuIcon>(plus.gameObject, "rateIconSprite", Sprite("Rate"), "cAnimator", plus.gameObject.Add<Animator>(),
                "cImage", plus.icon, "cButton", plus, "cFlash", plusFlash,
                "buttonOutputOnRateIcon", Out<ButtonOutput_OpenBrowser>(plus, "URL_Default", "https://www.studio.example/rate"));
            Comp<EscapeButton>(buttons, "buttonToPress", title.GetComponent<UnityEngine.UI.Button>());
            // Only the cabinet's build has the PLAY AGAIN icon: its OnEnable reads the arcade credits.
            if (Scenes.Options.Platform == Platform.Arcade)
            {
                BuildArcadeIcon(buttons.transform, false);
            }

            UnityEngine.Events.UnityEvent skipped = new UnityEngine.Events.UnityEvent();
            GenericAnyInput skip = Comp<GenericAnyInput>(screen, "cKeyChecker", Comp<CheckKeyPressForInvalid>(screen), "eventOnInput", skipped);
            skip.enabled = false;
            GameOver gameOver = Comp<GameOver>(screen, "gameOverButtons", buttons, "retryButton", retry.GetComponent<UnityEngine.UI.Button>(),
                "resetButton", toTitle, "cGenericAnyInput", skip, "plusMenuIcon", plusIcon, "newHighScoreSound", Clip("NewHighScore"),
                "highScoreTable10", table.transform, "highScoreNames10", names, "highScoreKills10", kills);
            skipped.AddListener(gameOver.SkipGameOverSequence);
        }

        /// <summary>A line of the high-score table: a text that flashes once the new entry turns it on.</summary>
        static UnityEngine.UI.Text Line(Transform table, string name)
        {
            UnityEngine.UI.Text text = Text(table, name, null);
            Comp<FlashComponent>(text.gameObject, "flashTimeOn", 0.2f, "flashTimeOff", 0.2f, "flashText", true, "cText", text).enabled = false;
            return text;
        }

        static Animation Popup(Transform parent, string name)
        {
            return Text(parent, name, "GAMEPLAY_" + name).gameObject.Add<Animation>();
        }

        /// <summary>An alien pool: tagged Enemy, falling, pausing at the bottom, dying to bullets and the laser.</summary>
        static ObjectPooler.Pool AlienPool(PoolObjectType type, int score, float fall)
        {
            GameObject alien = Sprited(Host.Build.Prefab(type.ToString()), "Alien", 0.6f);
            alien.tag = "Enemy";
            MoveConstantly move = Comp<MoveConstantly>(alien);
            Enemy enemy = Comp<Enemy>(alien, "poolObjectType", type, "scoreValue", score, "cMoveConstantly", move,
                "movementNotSpawnedFromBoss", new Vector3(0f, fall, 0f), "movementWhenSpawnedFromBoss", new Vector3(0f, fall * 1.5f, 0f));
            enemy.Set("cAlienReachBottom", Comp<AlienReachBottom>(alien, "poolObjectOnDeath", PoolObjectType.AlienBottomExplosion,
                "soundOnDestruct", Clip("AlienReachBottom"), "cMoveConstantly", move, "cAnimator", alien.Add<Animator>(), "cEnemy", enemy),
                "cObjectDeath", Comp<ObjectDeath>(alien, "deadlyTags", new[] { "Bullet", "Laser" }, "despawnBullet", true,
                "poolObject", PoolObjectType.AlienExplosion, "playSound", Clip("AlienDeath"), "objectType", "Enemy", "cEnemy", enemy,
                "cPoolable", enemy, "destructionBehaviour", "ReturnToPool"));
            return new ObjectPooler.Pool { objectType = type, prefab = enemy, startSize = 20 };
        }

        /// <summary>An explosion pool: particles returned when they die out, or a flash returned after a time.</summary>
        static ObjectPooler.Pool EffectPool(PoolObjectType type, bool particles)
        {
            GameObject effect = Host.Build.Prefab(type.ToString());
            GameObject sparks = Obj("Sparks", effect.transform);
            GenericPoolableGPI poolable = Comp<GenericPoolableGPI>(effect, "poolObjectType", type, "enableOnSpawn", new[] { sparks });
            if (particles)
            {
                Comp<DestroyParticlesOnDeath>(effect, "particles", Particles(effect, null, 0.5f, false), "cPoolable", poolable);
            }
            else
            {
                Comp<DestroyAfterTime>(effect, "delay", 0.4f, "cPoolable", poolable);
            }
            return new ObjectPooler.Pool { objectType = type, prefab = poolable, startSize = 8 };
        }

        /// <summary>A falling power-up: the weapon one moves down steadily, the shield one falls by gravity.</summary>
        static Powerup PowerupPrefab(string name, string type)
        {
            GameObject go = Sprited(Host.Build.Prefab(name), type == "Shield" ? "Shield" : "Powerup", 0.6f);
            go.tag = type == "Shield" ? "Shield" : "Powerup";
            Rigidbody body = go.Add<Rigidbody>();
            body.useGravity = false;
            body.isKinematic = true;
            Powerup powerup = Comp<Powerup>(go, "powerupType", type, "cRigidbody", body,
                "cMoveConstantly", Comp<MoveConstantly>(go, "movement", new Vector3(0f, -0.025f, 0f)));
            Comp<ObjectDeath>(go, "deadlyTags", new[] { "Player" }, "objectType", "Powerup", "cPowerup", powerup, "destructionBehaviour", "DestroySelf");
            return powerup;
        }

        /// <summary>The shield dropper: crosses the field from side to side on its way down; shot, it drops a shield.</summary>
        static Enemy ShieldDropper()
        {
            GameObject go = Sprited(Host.Build.Prefab("ShieldDropper"), "Alien", 0.8f);
            go.tag = "Enemy";
            go.layer = DropperLayer;
            MoveConstantly move = Comp<MoveConstantly>(go, "movement", new Vector3(0.06f, -0.008f, 0f));
            Comp<Strafe>(go, "cMoveConstantly", move);
            Enemy enemy = Comp<Enemy>(go, "scoreValue", 5, "cMoveConstantly", move);
            enemy.Set("cObjectDeath", Comp<ObjectDeath>(go, "deadlyTags", new[] { "Bullet", "Laser" }, "despawnBullet", true,
                "spawnPrefab", PowerupPrefab("ShieldPowerup", "Shield").transform, "playSound", Clip("AlienDeath"), "objectType", "Enemy",
                "cEnemy", enemy, "destructionBehaviour", "DestroySelf"));
            return enemy;
        }

        /// <summary>
        /// The boss: enters from above, strafes, attacks (alien stream, alien wall, vomit) and opens
        /// its two eyes; its death prefab leaves its pieces behind as it goes.
        /// </summary>
        static Boss BossPrefab()
        {
            GameObject go = Sprited(Host.Build.Prefab("Boss"), "Alien", 1f);
            go.tag = "Enemy";
            go.GetComponent<BoxCollider>().size = new Vector3(3f, 1f, 1f);
            MoveConstantly move = Comp<MoveConstantly>(go, "movement", new Vector3(0.03f, -0.03f, 0f));
            Comp<Strafe>(go, "screenBoundary", 2f, "cMoveConstantly", move, "isBoss", true);
            Boss boss = Comp<Boss>(go);
            BossEye[] eyes = new BossEye[2];
            for (int i = 0; i < eyes.Length; i++)
            {
                GameObject eye = Sprited(Obj("Eye" + i, go.transform), "Alien", 0.6f);
                eye.transform.localPosition = new Vector3(i == 0 ? -0.8f : 0.8f, -0.2f, 0f);
                eyes[i] = Comp<BossEye>(eye, "cBoss", boss, "cAnimator", eye.Add<Animator>());
                Comp<ObjectDeath>(eye, "deadlyTags", new[] { "Bullet", "Laser" }, "despawnBullet", true, "poolObject", PoolObjectType.AlienExplosion,
                    "playSound", Clip("BossEyeHit"), "objectType", "BossEye", "cBossEye", eyes[i]);
                eye.SetActive(false);
            }
            GameObject vomit = Obj("Vomit", go.transform);
            vomit.tag = "Vomit";
            vomit.transform.localPosition = new Vector3(0f, -3.5f, 0f);
            vomit.Add<BoxCollider>().size = new Vector3(1.2f, 6f, 1f);
            Comp<RandomiseSprite>(vomit, "cSpriteRenderers", new[] { vomit.Add<SpriteRenderer>() }, "sprites", new[] { Sprite("Vomit1"), Sprite("Vomit2") });
            vomit.SetActive(false);
            ParticleSystem vomitParticles = Particles(go, "VomitParticles", 1f, true);
            ParticleSystem.MainModule vomitMain = vomitParticles.main;
            vomitMain.playOnAwake = false;

            GameObject deathPrefab = Host.Build.Prefab("BossDeath");
            Comp<DetachChildren>(deathPrefab);
            Comp<DestroyAfterTime>(deathPrefab, "delay", 0.1f);
            ParticleSystem explosion = Particles(deathPrefab, "Explosion", 1.5f, false);
            Comp<DestroyParticlesOnDeath>(explosion.gameObject, "particles", explosion);
            Comp<DestroyAfterTime>(Sprited(Obj("Debris", deathPrefab.transform), "Alien", 0f), "delay", 1f);

            boss.Set("attacksPerPool", new[] { "AlienStream", "AlienWall", "Vomit" }, "alienStreamCounts", new[] { 3, 4, 5 },
                "alienWallPositions", new[] { new Vector3(-3f, 0f, 0f), new Vector3(-1.5f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(1.5f, 0f, 0f), new Vector3(3f, 0f, 0f) },
                "soundOnAppearance", Clip("BossAppear"), "soundOnDeath", Clip("BossDeath"), "soundOnEyesOpen", Clip("BossEyesOpen"),
                "soundOnVomit", Clip("BossVomit"), "soundOnVomitWarmup", Clip("BossVomitWarmup"), "soundOnAlienSpawn", new[] { Clip("AlienSpawn1") },
                "powerupPrefab", PowerupPrefab("BossPowerup", "Weapon"), "deathPrefab", deathPrefab.transform, "cMoveConstantly", move,
                "eyes", eyes, "vomitObject", vomit, "vomitParticles", vomitParticles);
            return boss;
        }

        /// <summary>The ship's explosion: its debris is unparented as it appears, and each piece goes when its particles die out.</summary>
        static Transform PlayerExplosion()
        {
            GameObject explosion = Host.Build.Prefab("PlayerExplosion");
            ParticleSystem debris = Particles(explosion, "Debris", 1f, false);
            Comp<DestroyParticlesOnDeath>(debris.gameObject, "particles", debris);
            Comp<UnparentChildren>(explosion, "childList", new[] { debris.transform });
            Comp<DestroyParticlesOnDeath>(explosion, "particles", Particles(explosion, null, 0.6f, false));
            return explosion.transform;
        }

        static GameObject Wall(Transform parent, string name, float x)
        {
            GameObject wall = Obj(name, parent);
            wall.tag = "InstantDeath";
            wall.transform.localPosition = new Vector3(x, 0f, 10f);
            wall.Add<BoxCollider>().size = new Vector3(20f, 20f, 1f);
            wall.Add<SpriteRenderer>();
            return wall;
        }

        static GameObject Warning(Transform parent, string name, float x)
        {
            GameObject warning = Obj(name, parent);
            warning.transform.localPosition = new Vector3(x, 0f, 10f);
            Comp<FlashComponent>(warning, "flashRenderer", true, "cRenderer", warning.Add<SpriteRenderer>(), "flashTimeOn", 0.1f, "flashTimeOff", 0.1f);
            return warning;
        }

        static GameObject Cull(string name, float y)
        {
            GameObject cull = Obj(name);
            cull.transform.position = new Vector3(0f, y, 0f);
            cull.Add<BoxCollider>().size = new Vector3(30f, 1f, 1f);
            return cull;
        }

        /// <summary>A sprite in a sprite type's colour, with a square collider when a size is given.</summary>
        static GameObject Sprited(GameObject go, string type, float size)
        {
            SpriteRenderer sprite = go.Add<SpriteRenderer>();
            sprite.sprite = Sprite(go.name);
            if (size > 0f)
            {
                go.Add<BoxCollider>().size = new Vector3(size, size, 1f);
            }
            Comp<SetSpriteColourByIndex>(go, "spriteType", type, "spriteRenderers", new[] { sprite });
            return go;
        }

        /// <summary>Particles on the object, or on a new child when a name is given; looping ones play for ever.</summary>
        static ParticleSystem Particles(GameObject parent, string name, float duration, bool loop)
        {
            GameObject go = name == null ? parent : Obj(name, parent == null ? null : parent.transform);
            ParticleSystem particles = go.Add<ParticleSystem>();
            ParticleSystem.MainModule main = particles.main;
            main.duration = duration;
            main.loop = loop;
            return particles;
        }
    }
}
