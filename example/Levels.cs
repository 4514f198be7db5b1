/*
 * Builds each level by creating GameObjects and setting their components and fields directly in
 * code. Start gives Build to Engine as the level builder and gives the names array as
 * Engine.levelNames, then asks Engine to load a level. Engine calls Build, which picks Menu,
 * Garage or Gameplay by name. Templates that gameplay scripts receive instead of live objects are
 * flagged with Engine.Asset, which makes them not live, so Find and tag searches skip them. These
 * templates are the cars, explosion, bullet, pickups and rivals.
 */
using UnityEngine;

/// <summary>
/// Builds the three levels in code from the scripts in src/, with the field values a scene would
/// hold and blank placeholder art (textures with a size, clips with a name).
/// </summary>
public static class Levels
{
    /// <summary>
    /// Gameplay places the controller, spawner, road, hurdle and each bike at this height, the
    /// cameras and mountains above it, and each bike's shadow 0.5 below it.
    /// </summary>
    public const float RoadY = 96.68038f;
    /// <summary>
    /// Engine.levelNames is set to this array, so loading by index goes through its order: index 2
    /// gives "gameplay_Harley 2". Start's alias also relies on index 2.
    /// </summary>
    public static readonly string[] names = { "menu", "garage", "gameplay_Harley 2" };

    /// <summary>Loads a level by its name; "gameplay" stands for "gameplay_Harley 2".</summary>
    public static void Start(string level)
    {
        Engine.builder = Build;
        Engine.levelNames = names;
        // Start("gameplay") loads names[2], and other strings pass through unchanged. An unknown
        // name still empties the scene, because Load unloads every object before calling the
        // builder, and the builder then only logs an error.
        Engine.Load(level == "gameplay" ? names[2] : level);
    }

    /// <summary>
    /// Runs inside Engine.Load while its building flag is set, so components added here get no
    /// Awake until the first frame.
    /// </summary>
    static void Build(string level)
    {
        if (level == names[0])
            Menu();
        else if (level == names[1])
            Garage();
        else if (level == names[2])
            Gameplay();
        else
            Debug.LogError("No level named " + level);
    }

    /// <summary>
    /// The parent is set before localPosition and localEulerAngles, so x, y, z and yaw are relative
    /// to the parent, or world values when there is no parent. Only rotation about Y is set.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged", float yaw = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localEulerAngles = new Vector3(0, yaw, 0);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Collider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        var box = go.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static Texture Tex(string name, int width, int height) => new Texture { name = name, width = width, height = height };
    static GUIStyle Style(string name) => new GUIStyle { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Makes a wheel child at local (0, 0, z) turned by yaw, with an empty Mesh child at its origin
    /// that is handed to wheelspin. The WheelCollider is returned for the caller to keep.
    /// </summary>
    static WheelCollider Wheel(GameObject owner, string name, float z, float radius, float yaw)
    {
        GameObject go = Obj(name, 0, 0, z, owner.transform, yaw: yaw);
        var wheel = go.AddComponent<WheelCollider>();
        wheel.radius = radius;
        go.AddComponent<wheelspin>().wheelTransform = Obj(name + "Mesh", 0, 0, 0, go.transform).transform;
        return wheel;
    }

    /// <summary>
    /// The shadow is a root object placed at the target's current world x and z with height y, so
    /// the target must already be positioned. A gameplay bike at (2, RoadY, 0) gets its shadow at
    /// (2, RoadY - 0.5, 0).
    /// </summary>
    static void Shadow(GameObject target, float y)
    {
        Vector3 p = target.transform.position;
        Obj(target.name + "Shadow", p.x, y, p.z).AddComponent<shadow>().target = target.transform;
    }

    /// <summary>
    /// The Ragdoll child sits 0.5 above the owner and starts hidden. Its Hips child holds a
    /// Rigidbody of mass 20 and comes back through hips, so a caller can fill both ragdoll fields
    /// in one statement.
    /// </summary>
    static GameObject Ragdoll(GameObject owner, out GameObject hips)
    {
        GameObject ragdoll = Obj("Ragdoll", 0, 0.5f, 0, owner.transform);
        hips = Obj("Hips", 0, 0, 0, ragdoll.transform);
        hips.AddComponent<Rigidbody>().mass = 20;
        return Hidden(ragdoll);
    }

    /// <summary>
    /// Each wall is 1 wide, 4 high and as long as the piece. It is centred at length / 2, so it
    /// spans z 0 to length in the piece's space; the menu's 23.44677 puts that centre near 11.72.
    /// </summary>
    static void Walls(GameObject piece, float length, float left, float right)
    {
        Box(Obj("WallLeft", left, 0, length / 2, piece.transform, "SideHurdle"), 1, 4, length);
        Box(Obj("WallRight", right, 0, length / 2, piece.transform, "SideHurdle"), 1, 4, length);
    }

    /// <summary>A car: its body turns to yaw -90 to drive straight, so its wheels sit at +90 to face +z.</summary>
    static GameObject Car(string name, bool menu, GameObject explosion)
    {
        GameObject car = Obj(name, 0, 0, 0, tag: menu ? "Hurdle" : "Enemy");
        car.AddComponent<Rigidbody>().mass = 20;
        Box(car, 2, 3, 4);
        car.AddComponent<AudioSource>().loop = true;
        WheelCollider[] wheels = { Wheel(car, "WheelFL", 1.3f, 0.4f, 90), Wheel(car, "WheelFR", 1.3f, 0.4f, 90), Wheel(car, "WheelBL", -1.3f, 0.4f, 90), Wheel(car, "WheelBR", -1.3f, 0.4f, 90) };
        Transform left = Obj("FrontLeft", -0.8f, 0, 1.3f, car.transform).transform, right = Obj("FrontRight", 0.8f, 0, 1.3f, car.transform).transform;
        // Menu cars get Opponent_AI_Main with torque 20 and no explosion. Gameplay cars get
        // Opponent_AI with torque 30, the explosion, a DestroyPoint at 50 and a 6 by 3 by 6
        // CarPass trigger child.
        if (menu)
        {
            var ai = car.AddComponent<Opponent_AI_Main>();
            ai.wheels_ = wheels;
            ai.w_l = left;
            ai.w_r = right;
            ai.m_torq = 20;
            ai.timer_AI = 8;
            ai.Ai_ = true;
        }
        else
        {
            var ai = car.AddComponent<Opponent_AI>();
            ai.wheels_ = wheels;
            ai.w_l = left;
            ai.w_r = right;
            ai.m_torq = 30;
            ai.timer_AI = 8;
            ai.Ai_ = true;
            ai.explode = explosion;
            car.AddComponent<DestroyPoint>().distance = 50;
            Box(Obj("CarPass", 0, 0, 0, car.transform), 6, 3, 6, true);
        }
        // Asset flags the car and every child, wheels included, so none of its behaviours counts
        // as active and Find skips it.
        return Engine.Asset(car);
    }

    static void Menu()
    {
        GameObject bike = Obj("MenuBike", 3.5f, 0, 0, tag: "Player", yaw: 180);
        bike.AddComponent<BikeControlMain>();
        Box(bike, 0.6f, 3, 2);
        Wheel(bike, "WheelFront", -0.7f, 0.35f, 0);
        Wheel(bike, "WheelBack", 0.7f, 0.35f, 0);
        Shadow(bike, -0.5f);
        // The camera starts 8 along -z and 3 up from the bike, which matches distance 8 and height
        // 3.
        var follow = Obj("Main Camera", 3.5f, 3, -8, tag: "MainCamera").AddComponent<SmoothFollow>();
        follow.target = bike.transform;
        follow.height = 3;
        follow.distance = follow.distance_set = 8;
        follow.distanceDamping = 1;
        // The spawner is parented to the bike, so its position is local. The bike's yaw of 180
        // turns (3.5, 0, -40) into (-3.5, 0, 40), and adding the bike's (3.5, 0, 0) puts the
        // spawner at world (0, 0, 40) with a world yaw of 270.
        var spawn = Obj("Spawner", 3.5f, 0, -40, bike.transform, yaw: 90).AddComponent<MainMenuSpawn>();
        spawn.cars = new[] { Car("MenuCar1", true, null), Car("MenuCar2", true, null), Car("MenuCar3", true, null) };
        // This zone is also a bike child: local (0, 0, 25) lands at world (3.5, 0, -25).
        GameObject zone = Obj("DestroyZone", 0, 0, 25, bike.transform);
        Box(zone, 40, 10, 10, true);
        zone.AddComponent<DestroyMain>();
        GameObject road = Obj("Road", 0, 0, 0);
        var creat = road.AddComponent<CreatRoad>();
        // The road is its own road_, and inc_ doubles as the wall length, so the walls cover
        // exactly one increment.
        creat.road_ = road;
        creat.inc_ = 23.44677f;
        Walls(road, creat.inc_, -8, 8);
    }

    static void Garage()
    {
        GameObject music = Obj("Music", 0, 0, 0);
        var musicSource = music.AddComponent<AudioSource>();
        musicSource.loop = true;
        musicSource.clip = Clip("music");
        GameObject select = Obj("BikeSelect", 0, 0, 0);
        select.AddComponent<AudioSource>();
        var bs = select.AddComponent<BikeSelect>();
        bs.biker_ = new GameObject[3];
        // All three garage bikes share the spot (10, 1, -7). Each has a highlight controller and
        // two spinning wheels at z 0.7 and -0.7.
        for (int n = 0; n < 3; n++)
        {
            bs.biker_[n] = Obj("GarageBike" + n, 10, 1, -7);
            bs.biker_[n].AddComponent<JSHighlightingController>();
            Obj("WheelFront", 0, 0.3f, 0.7f, bs.biker_[n].transform).AddComponent<wheelspining>();
            Obj("WheelBack", 0, 0.3f, -0.7f, bs.biker_[n].transform).AddComponent<wheelspining>();
        }
        bs.left_ = Style("left");
        bs.right_ = Style("right");
        bs.back_ = Style("back");
        bs.play_ = Style("play");
        bs.buy_ = Style("buy");
        bs.cash_ = Style("cash");
        bs.title_ = Tex("title", 600, 100);
        bs.title_locked = new[] { Tex("locked0", 400, 80), Tex("locked1", 400, 80), Tex("locked2", 400, 80) };
        bs.title_unlocked = new[] { Tex("bike0", 400, 80), Tex("bike1", 400, 80), Tex("bike2", 400, 80) };
        bs.loading_ = Tex("loading", 300, 60);
        bs.price_ = new[] { 0, 0, 2000 };
        bs.objsound_ = music;
        bs.sound_clip = Clip("click");
        bs.purchase_sound = Clip("purchase");
        bs.selectBike_ = Clip("select bike");
        bs.buzz_ = Clip("buzz");
        var bg = Obj("Background", 0, 0, 10).AddComponent<BgScript_BikeSelect1>();
        bg.speed = 20;
        bg.road_ = new[] { Obj("Bg0", 0, 0, 10), Obj("Bg1", 124, 0, 10) };
        var road = Obj("GarageRoad", 0, 0, -7).AddComponent<RoadScript_BikeSelect>();
        road.speed = 30;
        road.road_ = new[] { Obj("GarageRoad0", 0, 0, -7), Obj("GarageRoad1", 124, 0, -7) };
        Obj("Main Camera", 0, 3, -20, tag: "MainCamera");
    }

    static void Gameplay()
    {
        float y = RoadY;
        // The explosion template comes first because every gameplay car and rival receives it as
        // explode. Its Smoke child is destroyed after 3 by destroyThisTimed.
        GameObject explosion = Obj("Explosion", 0, 0, 0);
        var timed = explosion.AddComponent<TimedObjectDestructor>();
        timed.detachChildren = true;
        Obj("Smoke", 0, 1, 0, explosion.transform).AddComponent<destroyThisTimed>().destroyTime = 3;
        Engine.Asset(explosion);
        // The bullet template is a 0.3 by 0.3 by 2 trigger with a 2 second timeout, and it is
        // handed to each bike's BikerControl.
        GameObject bullet = Obj("Bullet", 0, 0, 0, tag: "Bullet");
        Box(bullet, 0.3f, 0.3f, 2, true);
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<TimedObjectDestructor>().timeOut = 2;
        Engine.Asset(bullet);

        var control = Obj("GameController", 0, y, 0, tag: "GameController").AddComponent<GameControl>();
        control.pauseMainBg = Tex("pauseMainBg", 1280, 800);
        control.pause_bg = Tex("pause_bg", 1280, 400);
        control.gameover_bg = Tex("gameover_bg", 1280, 400);
        control.pause_btn = Style("pause");
        control.cash_ = Style("cash");
        control.menu_btn = Style("menu");
        control.retry_btn = Style("retry");
        control.resume_btn = Style("resume");
        control.textStyle = Style("text");
        var follow = Obj("Main Camera", 2, y + 2, -6, tag: "MainCamera").AddComponent<SmoothFollow>();
        follow.height = 2;
        follow.distance = 6;
        follow.distance_set = 4;
        follow.distanceDamping = 2;
        control.cam_ = follow;
        GameObject[] popups = new GameObject[3];
        string[] popupNames = { "showcash_anim", "showcash_anim10", "showcash_anim15" };
        for (int n = 0; n < 3; n++)
            (popups[n] = Obj(popupNames[n], 0, 0, 0)).AddComponent<CashPopUp>();
        control.bikes_ = new GameObject[3];
        for (int n = 0; n < 3; n++)
            control.bikes_[n] = Bike(n, control, follow, popups, bullet);
        var follow2 = Obj("Camera2", 2, y + 3, -8).AddComponent<SmoothFollow_Cam2>();
        follow2.game_control = control;
        follow2.height = 3;
        follow2.distance = follow2.distance_set = 8;

        var spawn = Obj("EnemySpawn", 2, y, 150).AddComponent<EnemySpawn>();
        spawn.cars = new[] { Car("Car1", false, explosion), Car("Car2", false, explosion), Car("Car3", false, explosion) };
        spawn.bost_nos = new[] { Pickup("Boost"), Pickup("Ammo") };
        spawn.enemyBikes = new[] { Rival("Rival1", explosion), Rival("Rival2", explosion) };
        spawn.time = 3;
        spawn.distance = 150;
        spawn.game_control = control;
        spawn.min_point = -4;
        spawn.max_point = 9;
        spawn.ab_timer = 10;

        // ring.inc_ is read before anything here sets it, so piece spacing and wall length use
        // RoadInfinite's own value. Piece n sits at local z n * inc_ with walls at x -7 and 12,
        // and each array slot is filled inside the Walls call.
        GameObject road = Obj("Road", 0, y, 0);
        var ring = road.AddComponent<RoadInfinite>();
        ring.road_ = new GameObject[2];
        for (int n = 0; n < 2; n++)
            Walls(ring.road_[n] = Obj("RoadPiece" + n, 0, 0, n * ring.inc_, road.transform), ring.inc_, -7, 12);
        // As a child of the second piece, the barrier moves with that piece; local z 500 counts
        // from the piece.
        Box(Obj("Barrier", -5, 0, 500, ring.road_[1].transform, "SideHurdle"), 2, 2, 1);
        var mountains = Obj("Mountains", 0, y + 50, 900).AddComponent<Mountains_Distance>();
        mountains.distance = 900;
        mountains.gameControl = control;
        Box(Obj("Hurdle", 10, y, 600, tag: "Hurdle"), 2, 2, 1);
    }

    /// <summary>A player bike, inactive until GameControl picks it; it faces yaw 180 and drives toward +z.</summary>
    static GameObject Bike(int n, GameControl control, SmoothFollow follow, GameObject[] popups, GameObject bullet)
    {
        GameObject bike = Obj("Bike" + n, 2, RoadY, 0, tag: "Player", yaw: 180);
        bike.AddComponent<Rigidbody>().mass = 200;
        Box(bike, 0.6f, 3, 2);
        bike.AddComponent<AudioSource>().loop = true;
        bike.AddComponent<Leaderboard>();
        var sound = bike.AddComponent<BikeSound>();
        sound.eng_start = Clip("engine start");
        sound.eng_drive = Clip("engine drive");
        var anim = bike.AddComponent<Animator>();
        anim.Play("drivestart");
        var bc = bike.AddComponent<BikeControl>();
        // Under the bike's yaw of 180, local z -0.7 puts the front wheel at world +0.7 and the
        // back wheel at -0.7.
        bc.wheel_front = Wheel(bike, "WheelFront", -0.7f, 0.35f, 0);
        bc.wheel_back = Wheel(bike, "WheelBack", 0.7f, 0.35f, 0);
        bc.anim = anim;

        GameObject rider = Obj("Rider" + n, 0, 0, 0, bike.transform);
        var riderAnim = rider.AddComponent<Animator>();
        riderAnim.Play("Blend Tree");
        rider.AddComponent<AudioSource>();
        var biker = rider.AddComponent<BikerControl>();
        biker.animator = riderAnim;
        biker.gun_inhand = Hidden(Obj("GunInHand", 0.3f, 1, 0, rider.transform));
        biker.gun_pocket = Obj("GunPocket", 0.3f, 0.5f, 0, rider.transform);
        biker.target_rotation = Obj("TargetRotation", 0.3f, 1, 0, rider.transform);
        // The bike's yaw of 180 maps local (0.3, 1, -1.5) to (-0.3, 1, 1.5), so for a bike at (2,
        // RoadY, 0) this point is at (1.7, RoadY + 1, 1.5). Its own yaw of 180 plus the bike's
        // gives it a world yaw of 0, facing +z.
        biker.bullet_point = Obj("BulletPoint", 0.3f, 1, -1.5f, rider.transform, yaw: 180);
        biker.bullet = bullet;
        rider.AddComponent<KeepInCenter>();
        bc.anim_biker = riderAnim;
        bc.biker_ = biker;
        bc.cur_body_hide = rider;
        bc.rg_doll = Ragdoll(bike, out bc.rg_doll_rigid);
        bc.nos_ = new[] { Hidden(Obj("Nitro1", -0.2f, 0.4f, 1, bike.transform)), Hidden(Obj("Nitro2", 0.2f, 0.4f, 1, bike.transform)) };
        bc.maincam = follow;
        bc.game_control = control;
        bc.eng_start = sound.eng_start;
        bc.eng_drive = sound.eng_drive;
        bc.crash_clip = Clip("crash");
        // Four AudioSources sit on one child. GetComponent on that child, or its audio property,
        // finds only the first one, cheer.
        GameObject sounds = Obj("Sounds", 0, 0, 0, bike.transform);
        bc.cheer = sounds.AddComponent<AudioSource>();
        bc.ohNo = sounds.AddComponent<AudioSource>();
        bc.ammo_collect = sounds.AddComponent<AudioSource>();
        bc.nitros_ = sounds.AddComponent<AudioSource>();
        bc.help_ = Tex("help", 400, 200);
        bc.help_1 = Tex("help_1", 400, 200);
        bc.text_ = Style("text");
        bc.boost_btn = Style("boost");
        bc.stunt_btn = Style("stunt");
        bc.punch_btn = Style("punch");
        bc.kick_btn = Style("kick");
        bc.shoot_btn = Style("shoot");
        bc.meeter_ = Style("meter");
        bc.meeter_km = Style("meter km");
        bc.ammo_style = Style("ammo");
        bc.boost_style = Style("boost fuel");
        bc.boost_amoutn = 50;
        bc.showcash_anim = popups[0];
        bc.showcash_anim10 = popups[1];
        bc.showcash_anim15 = popups[2];
        // The shadow is neither a child of the bike nor hidden, so it stays active while the bike
        // waits hidden.
        Shadow(bike, RoadY - 0.5f);
        return Hidden(bike);
    }

    static GameObject Pickup(string tag)
    {
        // The argument is both the name and the tag, Boost or Ammo. Both kinds get the same
        // bullets script and a 2 unit trigger cube.
        GameObject pickup = Obj(tag, 0, 0, 0, tag: tag);
        Box(pickup, 2, 2, 2, true);
        pickup.AddComponent<bullets>();
        pickup.AddComponent<DestroyPoint>().distance = 50;
        return Engine.Asset(pickup);
    }

    /// <summary>A rival biker: the root is tagged Enemy, its rider child EnemyBike; it faces +z with wheels at yaw 180.</summary>
    static GameObject Rival(string name, GameObject explosion)
    {
        GameObject rival = Obj(name, 0, 0, 0, tag: "Enemy");
        rival.AddComponent<Rigidbody>().mass = 150;
        Box(rival, 0.5f, 1.5f, 2);
        Box(rival, 3, 3, 3, true);
        rival.AddComponent<AudioSource>().loop = true;
        var ai = rival.AddComponent<EnemyBikerAI>();
        // The rival root keeps yaw 0, so its front wheel is at local +0.7. This mirrors the player
        // bike's -0.7 under yaw 180.
        ai.wheel_front = Wheel(rival, "WheelFront", 0.7f, 0.35f, 180);
        ai.wheel_back = Wheel(rival, "WheelBack", -0.7f, 0.35f, 180);
        GameObject rider = Obj("RivalRider", 0, 0, 0, rival.transform, "EnemyBike");
        ai.anim = rider.AddComponent<Animator>();
        ai.anim.Play("Blend Tree");
        ai.hit_bike = rider.AddComponent<EnemyBikerHitAI>();
        ai.cur_body_hide = rider;
        ai.rg_doll = Ragdoll(rival, out ai.rg_doll_rigid);
        ai.w_l = ai.wheel_front.transform;
        ai.w_r = ai.wheel_back.transform;
        ai.norm_speed = 140;
        ai.m_torq = 500;
        ai.timer_AI = 2;
        ai.crash_sound = Clip("crash");
        ai.explode = explosion;
        rival.AddComponent<DestroyPoint>().distance = 50;
        return Engine.Asset(rival);
    }
}
