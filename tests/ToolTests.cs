/*
 * Tests the editor and scene helpers: random and rule-based transform adjustments, snapping,
 * triangle counting, position and rotation trackers, terrain height writing and listing, map
 * rotation and item skins, objects kept across scene loads, the snow GUI and the daily panel. Go
 * builds the test objects with local positions and Near compares vectors with a small tolerance;
 * the terrain tests share one setter layout built by Setter.
 */
using System.Collections.Generic;
using System.Linq;
using PrefabEvolution;
using UnityEngine;
using Xunit;
using static TerrainPlaneSetter.TerrainSetterMode;
using static TransformAdjustCalculation;
using static TransformAdjustSpace;
using static TransformProperties;

public class ToolTests : GameTest
{
    /// <summary>
    /// Parent is assigned before localPosition, so x, y and z are local to the parent, or world
    /// values when there is none.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = V(x, y, z);
        return go;
    }

    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

    static Vector2 V(float x, float y) { return new Vector2(x, y); }

    /// <summary>
    /// Passes when the two vectors are within 0.001 of each other; the message shows the actual
    /// value.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, actual.ToString());
    }

    [Fact]
    public void RandomAdjustMovesAtStartAndOnEachCall()
    {
        // With y drawn from 2 to 4 and the crate starting at the origin, its first position equals
        // the drawn adjustValue; RandomValue draws again and adds to the current position.
        TransformAdjustRandom r = Go("Crate").AddComponent<TransformAdjustRandom>();
        r.randomStartValue = V(0, 2, 0);
        r.randomEndValue = V(0, 4, 0);
        Run(0.1f);
        Vector3 first = r.transform.position;
        Assert.InRange(first.y, 2, 4);
        Near(r.adjustValue, first);
        r.RandomValue();
        Near(first + r.adjustValue, r.transform.position);
    }

    // Parent at (10, 0, 0) turned 90 about y; child at local (1, 0, 0), rolled 90, scale (1, 2, 1).
    static void Adjust(TransformProperties p, TransformAdjustCalculation c, TransformAdjustSpace s, Vector3 value, Vector3 local)
    {
        // The parent's 90 degree yaw maps world +x to parent local +z, and the child's 90 degree
        // roll points its own x along the parent's y.
        Transform parent = Go("Parent", null, 10, 0, 0).transform;
        parent.eulerAngles = V(0, 90, 0);
        TransformAdjust a = Go("Child", parent, 1, 0, 0).AddComponent<TransformAdjust>();
        Transform t = a.transform;
        t.localEulerAngles = V(0, 0, 90);
        t.localScale = V(1, 2, 1);
        a.targetProperties = p;
        a.targetCaculation = c;
        a.targetSpace = s;
        a.adjustValue = value;
        a.Adjust();
        // Compares only the local property that was adjusted.
        Near(local, p == Position ? t.localPosition : p == Rotaition ? t.localEulerAngles : t.localScale);
    }

    [Fact]
    public void AdjustWorksInEachCalculationAndSpace()
    {
        // Position plus (1, 0, 0): Local adds on the parent's x giving (2, 0, 0), Self moves along
        // the child's x which is the parent's y giving (1, 1, 0), and Global moves along world x
        // which is parent z giving (1, 0, 1).
        Adjust(Position, plus, Local, V(1, 0, 0), V(2, 0, 0));
        Adjust(Position, plus, Self, V(1, 0, 0), V(1, 1, 0));
        Adjust(Position, plus, Global, V(1, 0, 0), V(1, 0, 1));
        // World position starts at (10, 0, -1): multiplying by (1, 1, 2) gives (10, 0, -2), local
        // (2, 0, 0); setting (11, 5, 0) gives an offset (1, 5, 0), local (0, 5, 1).
        Adjust(Position, multiply, Global, V(1, 1, 2), V(2, 0, 0));
        Adjust(Position, SetValue, Global, V(11, 5, 0), V(0, 5, 1));
        // Rotation plus 30 on x lands on local x, on the child's own axis it shows as y, and
        // globally it shows as z.
        Adjust(Rotaition, plus, Local, V(30, 0, 0), V(30, 0, 90));
        Adjust(Rotaition, plus, Self, V(30, 0, 0), V(0, 30, 90));
        Adjust(Rotaition, plus, Global, V(30, 0, 0), V(0, 0, 120));
        Adjust(Rotaition, multiply, Local, V(1, 1, 2), V(0, 0, 180));
        Adjust(Rotaition, multiply, Global, V(1, 2, 1), V(0, 90, 90));
        // Scale plus 1 on every axis turns (1, 2, 1) into (2, 3, 2); multiplying by 2 gives (2, 4,
        // 2).
        Adjust(Scale, plus, Global, V(1, 1, 1), V(2, 3, 2));
        Adjust(Scale, multiply, Self, V(2, 2, 2), V(2, 4, 2));
    }

    [Fact]
    public void SnapRoundsEachAxisToItsUnit()
    {
        // Position with unit 5: 7 goes to 5, 8 to 10 and -8 to -10; rotation only snaps y, where
        // -92 becomes -90 and reads back as 270; x and z with unit 0 stay as they were.
        SnapTransformValue s = Go("Fence", null, 7, 8, -8).AddComponent<SnapTransformValue>();
        s.transform.localEulerAngles = V(10, -92, 33);
        s.transform.localScale = V(1.2f, 2.6f, 7.5f);
        s.localPositionSnapUnit = V(5, 5, 5);
        s.localRotationSnapUnit = V(0, 5, 0);
        s.localScaleSnapUnit = V(0.5f, 0.5f, 5);
        s.SnapValue();
        Near(V(5, 10, -10), s.transform.localPosition);
        Near(V(10, 270, 33), s.transform.localEulerAngles);
        Near(V(1, 2.5f, 5), s.transform.localScale);
    }

    /// <summary>
    /// Mesh with n triangles, its indices all zero.
    /// </summary>
    static Mesh Tris(int n) { return new Mesh { triangles = new int[n * 3] }; }

    [Fact]
    public void TriangleCounterNamesTheObjectWithItsCount()
    {
        GameObject car = Go("Car");
        car.AddComponent<MeshFilter>().sharedMesh = Tris(4);
        car.AddComponent<SkinnedMeshRenderer>().sharedMesh = Tris(2);
        Go("Wheel", car.transform).AddComponent<MeshFilter>().sharedMesh = Tris(3);
        Go("Empty", car.transform).AddComponent<MeshFilter>();
        GameObject spare = Go("Spare", car.transform);
        spare.AddComponent<SkinnedMeshRenderer>().sharedMesh = Tris(5);
        spare.SetActive(false);
        TriangleCounter counter = car.AddComponent<TriangleCounter>();
        counter.CountTriangle();
        Assert.Equal("Car:6", car.name);
        counter.includeChildrend = true;
        counter.CountTriangle();
        Assert.Equal("Car:9", car.name);
        counter.includeInactive = true;
        counter.CountTriangle();
        Assert.Equal("Car:14", car.name);
    }

    [Fact]
    public void TrackersFollowTheirTargetsEachFrame()
    {
        // A is at world (0, 2, 0) and B at (4, 6, -2), so their centre is (2, 4, -1).
        Transform group = Go("Group", null, 0, 2, 0).transform, b = Go("B", group, 4, 4, -2).transform;
        TransformCenterPositionTrack center = Go("Center").AddComponent<TransformCenterPositionTrack>();
        center.Reset();
        center.itemList.AddRange(new[] { Go("A", group).transform, b });
        // The arm at y 2 turned 90 on y puts Target at world (5, 3, -3) with rotation (0, 270,
        // 30).
        Transform arm = Go("Arm", null, 0, 2, 0).transform;
        arm.eulerAngles = V(0, 90, 0);
        Transform target = Go("Target", arm, 3, 1, 5).transform;
        target.localEulerAngles = V(0, 180, 30);
        TransformTrack track = Go("Shadow").AddComponent<TransformTrack>();
        track.Reset();
        track.targetTrackPositionTransform = track.targetTrackRotationTransform = target;
        // Flags scale each axis: position (5, 3, -3) becomes (5, 3, 3), and rotation (0, 270, 30)
        // becomes (0, 135, 30).
        track.trackPositionFlag = V(1, 1, -1);
        track.trackRotationFlag = V(0, 0.5f, 1);
        FixToTarget fix = Go("Follower").AddComponent<FixToTarget>();
        fix.target = target;
        Run(0.02f);
        Near(V(2, 4, -1), center.transform.position);
        Near(V(5, 3, 3), track.transform.position);
        Near(V(0, 135, 30), track.transform.eulerAngles);
        // The follower takes the target's position and yaw, but not its roll.
        Near(V(5, 3, -3), fix.transform.position);
        Near(V(0, 270, 0), fix.transform.eulerAngles);

        // After B moves to (-2, 0, 8) the centre is (-1, 1, 4); in local space the flags act on
        // local (3, 1, 5) and (0, 180, 30), giving (3, 1, -5) and (0, 90, 30).
        b.position = V(-2, 0, 8);
        track.trackPositionUseLocalSpace = track.trackRotationUseLocalSpace = true;
        Run(0.02f);
        Near(V(-1, 1, 4), center.transform.position);
        Near(V(3, 1, -5), track.transform.position);
        Near(V(0, 90, 30), track.transform.eulerAngles);
    }

    // 33 x 33 samples over 320 x 600 x 640 at (100, 10, 200): a step is 10 on x, 20 on z.
    static TerrainPlaneSetter Setter()
    {
        Terrain ground = Go("Terrain", null, 100, 10, 200).AddComponent<Terrain>();
        ground.terrainData = new TerrainData { size = V(320, 600, 640) };
        TerrainPlaneSetter s = Go("Setter").AddComponent<TerrainPlaneSetter>();
        s.targetTerrain = ground;
        // The unit is size divided by the 32 steps between samples on x and z, with the full
        // height on y: (320 / 32, 600, 640 / 32) is (10, 600, 20).
        s.FreshUnit();
        return s;
    }

    /// <summary>
    /// The heights array is indexed by z sample first, then x sample.
    /// </summary>
    static float[,] Heights(TerrainPlaneSetter s) { return s.targetTerrain.terrainData.GetHeights(0, 0, 33, 33); }

    [Fact]
    public void TerrainToolsWriteReadAndListTheTerrain()
    {
        TerrainPlaneSetter s = Setter();
        Near(V(10, 600, 20), s.targetUnit);
        // The probe is at local (52, 300, 58): x 5.2 rounds to sample 5, z 2.9 to sample 3, and
        // 300 of 600 is height 0.5.
        s.testTransform = Go("Probe", null, 152, 310, 258).transform;
        s.SetToTestHeight();
        Assert.Equal(0.5f, Heights(s)[3, 5]);
        s.testXIndex = 5;
        s.testYIndex = 3;
        // Reading sample x 5, z 3 back logs its height and moves the probe to (100 + 50, 10 + 300,
        // 200 + 60).
        s.SetToTestPosition();
        Assert.Equal("Height :0.5", Engine.log.Last());
        Near(V(150, 310, 260), s.testTransform.position);

        TerrainData data = s.targetTerrain.terrainData;
        GameObject pine = Go("Pine"), oak = Go("Oak");
        Texture2D grass = new Texture2D();
        data.treePrototypes = new[] { new TreePrototype { prefab = pine }, new TreePrototype { prefab = oak } };
        data.treeInstances = new[] { new TreeInstance { prototypeIndex = 1 }, new TreeInstance(), new TreeInstance { prototypeIndex = 1 } };
        data.splatPrototypes = new[] { new SplatPrototype { texture = grass } };
        data.detailPrototypes = new[] { new DetailPrototype { prototype = oak }, new DetailPrototype { prototype = oak, prototypeTexture = grass } };
        TerrainDataViewer viewer = s.targetTerrain.gameObject.AddComponent<TerrainDataViewer>();
        viewer.Reset();
        viewer.FreshData();
        // Tree ids come out as [0, 1] from instances using 1, 0, 1; only the detail with a texture
        // lists a texture, and oak appears once as a detail object though both details use it.
        Assert.Equal(new[] { pine, oak }, viewer.prefabs);
        Assert.Equal(new[] { 0, 1 }, viewer.treeId);
        Assert.Equal(new[] { grass }, viewer.terrainTextures);
        Assert.Equal(new Texture[] { grass }, viewer.detailTexture);
        Assert.Equal(new[] { oak }, viewer.detailObject);
    }

    [Fact]
    public void TerrainHeightIsWrittenOnTheMapAsTheModeAllows()
    {
        TerrainPlaneSetter s = Setter();
        // (110, 220) is sample (1, 1) and y 310 is height 0.5; the only-increase write at 0.4
        // leaves it at 0.5.
        s.SetTerrainHeight(V(110, 310, 220));
        s.SetTerrainHeight(V(110, 250, 220), OnlyIncreaseHeight);
        Assert.Equal(0.5f, Heights(s)[1, 1]);
        // Increase-only raises it to 0.6 and the decrease-only write at 0.7 leaves it there; a
        // decrease-only write at 0.2 lowers it.
        s.SetTerrainHeight(V(110, 370, 220), OnlyIncreaseHeight);
        s.SetTerrainHeight(V(110, 430, 220), OnlyDecreaseHeigh);
        Assert.Equal(0.6f, Heights(s)[1, 1], 4);
        s.SetTerrainHeight(V(110, 130, 220), OnlyDecreaseHeigh);
        Assert.Equal(0.2f, Heights(s)[1, 1], 4);

        // Sample (32, 32) is the far corner; one step past an edge is off the map.
        s.SetTerrainHeight(V(420, 310, 840));
        // x 430 would be sample 33 and z 180 sample -1, both off the map, so the total 0.7 is just
        // the 0.2 at (1, 1) and the 0.5 at (32, 32).
        s.SetTerrainHeight(V(430, 310, 840));
        s.SetTerrainHeight(V(100, 310, 180));
        Assert.Equal(0.5f, Heights(s)[32, 32]);
        Assert.Equal(0.7f, Heights(s).Cast<float>().Sum(), 4);
    }

    [Fact]
    public void MapTurnsToAnExitAndSkinItemsReplacePlaceholders()
    {
        GameObject tile = Go("Tile");
        Renderer road = Go("Road", tile.transform).AddComponent<Renderer>();
        Map map = tile.AddComponent<Map>();
        // SetDisVisibal and SetVisibal turn the child renderers off and on.
        tile.SendMessage("SetDisVisibal");
        Assert.False(road.enabled);
        tile.SendMessage("SetVisibal");
        Assert.True(road.enabled);
        List<string> turns = new List<string>();
        // Eight tries with entry direction (0, 1) cover both outcomes: yaw 90 leaving toward (1,
        // 0) and yaw 270 toward (-1, 0).
        for (int i = 0; i < 8; i++)
        {
            map.ChooseRotateRandom(V(0, 1));
            turns.Add(Mathf.RoundToInt(map.transform.eulerAngles.y) + " " + map.outMapVec);
        }
        Assert.Equal(new[] { "270 (-1.0, 0.0)", "90 (1.0, 0.0)" }, turns.Distinct().OrderBy(t => t));
        Vector3 last = map.transform.eulerAngles;
        // Entry (1, 0) leaves the rotation as it was, but with is90 set it turns the tile to 180
        // with exit (0, -1).
        map.ChooseRotateRandom(V(1, 0));
        Near(last, map.transform.eulerAngles);
        map.is90 = true;
        map.ChooseRotateRandom(V(1, 0));
        Near(V(0, 180, 0), map.transform.eulerAngles);
        Assert.Equal(V(0, -1), map.outMapVec);

        // The Garage scene replaces its tree placeholders with Tree0 clones.
        Load("Garage");
        Transform trees = GameObject.Find("Trees").transform;
        Assert.Equal(new[] { "Tree0(Clone)", "Tree0(Clone)" }, trees.Cast<Transform>().Select(t => t.name));
        Near(V(-5, 0, 2), trees.GetChild(1).position);
        // A Tree placeholder at world (6, 0, 2) becomes a Tree0 clone with the same position, yaw
        // and scale; the Bush placeholder added while SceneChanger.index is 1 leaves nothing, so
        // the yard has one child.
        Resources.Load<GameObject>("Skin/Tree").GetComponent<ItemSkin>().skinList[1].density = 0;
        Transform yard = Go("Yard", null, 5, 0, 0).transform;
        ItemSkin tree = Go("Tree", yard, 1, 0, 2).AddComponent<ItemSkin>();
        tree.transform.localScale = V(2, 2, 2);
        tree.transform.eulerAngles = V(0, 45, 0);
        Run(0.02f);
        SceneChanger.index = 1;
        Go("Bush", yard).AddComponent<ItemSkin>();
        Run(0.02f);
        // The static index is put back to 0 before the asserts.
        SceneChanger.index = 0;
        Transform item = yard.Cast<Transform>().Single();
        Assert.Equal("Tree0(Clone)", item.name);
        Near(V(6, 0, 2), item.position);
        Near(V(0, 45, 0), item.eulerAngles);
        Near(V(2, 2, 2), item.localScale);
    }

    [Fact]
    public void KeptHelpersStayAndTheirMenusClearParts()
    {
        // City and Batch with dontDestoy and Keeper with Dontde survive loading Help, while Props,
        // a BatchScene without the flag, does not.
        CityScene.hasLoadCity = true;
        Go("City").AddComponent<CityScene>().dontDestoy = true;
        BatchScene batch = Go("Batch").AddComponent<BatchScene>();
        batch.dontDestoy = true;
        batch.gameObject.AddComponent<EvolvePrefab>();
        Go("Kiosk", batch.transform).AddComponent<EvolvePrefab>();
        Go("Props").AddComponent<BatchScene>();
        Go("Keeper").AddComponent<Dontde>();
        Load("Help");
        Assert.Equal(new[] { "Batch", "City", "Keeper" },
            Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.name).OrderBy(n => n));

        Go("Tree");
        Go("Tree", Go("Park").transform);
        // DestroyTrees on Keeper removes both trees, nested or not, while keeping their parent
        // Park.
        GameObject.Find("Keeper").SendMessage("DestroyTrees");
        Assert.Null(GameObject.Find("Tree"));
        Assert.NotNull(GameObject.Find("Park"));

        findMissScript finder = Go("Finder").AddComponent<findMissScript>();
        finder.gameobj = batch.transform;
        // The finder logs each component on the object as name and type; ClearPre then removes
        // EvolvePrefab from Batch and its children.
        finder.findMissScript1();
        Assert.Equal(new[] { "Batch (BatchScene)", "Batch (PrefabEvolution.EvolvePrefab)" }, Engine.log.TakeLast(2));
        batch.SendMessage("ClearPre");
        Assert.Empty(batch.GetComponentsInChildren<EvolvePrefab>());
    }

    [Fact]
    public void SnowShowsOneEffectAndDailyPanelTakesItsWidget()
    {
        Snow snow = Go("Weather").AddComponent<Snow>();
        snow.Blizzard = Go("Blizzard");
        snow.FastSnow = Go("FastSnow");
        snow.FluffySnow = Go("FluffySnow");
        GameObject[] effects = { snow.Blizzard, snow.FastSnow, snow.FluffySnow };
        // The empty label first shows no effect; each named button then shows only that effect,
        // and Close hides all three.
        foreach (string label in new[] { "", "FastSnow", "Blizzard", "FluffySnow", "Close" })
        {
            Engine.ClickGUI(label);
            Run(0.02f);
            Assert.Equal(label == "Close" ? "" : label, string.Concat(effects.Where(e => e.activeSelf).Select(e => e.name)));
        }

        // Destroying the DailyPanelW component also removes its GameObject within two frames.
        DailyPanelW panel = Go("DailyPanel").AddComponent<DailyPanelW>();
        Object.Destroy(panel);
        Run(0.04f);
        Assert.False(panel.gameObject);
    }
}
