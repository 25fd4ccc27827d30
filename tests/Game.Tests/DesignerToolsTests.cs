/*
 * Drives each designer component through the call a designer would make: a context-menu method,
 * Reset, or one or more frames. It then checks the transforms, names, layers, UI sizes, terrain
 * heights, animation and event state that result. Near compares vectors within 1e-3, Child builds
 * positioned children, and MeshOf builds meshes for the triangle counters. The frame-driven tests
 * count on a 1/60 s step: 30 frames make half a second in the tween and bar tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Designer tools: each job started as the designer starts it (context menu, Reset, or frames).
/// </summary>
public class DesignerToolsTests : StandInTest
{
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
    }

    static GameObject Child(Transform parent, string name, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    static Mesh MeshOf(int triangleCount, params Vector3[] vertices)
    {
        // Every index is 0, so the triangles are degenerate. Only the triangle count, the array
        // length divided by 3, matters to the components that read it.
        return new Mesh { vertices = vertices, triangles = new int[triangleCount * 3] };
    }

    /// <summary>
    /// Starting from (2, 3, 4): add gives (3, 3, 4) and multiply by (2, 0.5, 1) gives (4, 1.5, 4).
    /// Divide by (2, 0, 4) gives (1, 3, 1), because the zero divisor leaves y unchanged. SetValue
    /// writes (7, 8, 9).
    /// </summary>
    [Theory]
    [InlineData(TransformAdjustCalculation.add, 1, 0, 0, 3, 3, 4)]
    [InlineData(TransformAdjustCalculation.multiply, 2, 0.5f, 1, 4, 1.5f, 4)]
    [InlineData(TransformAdjustCalculation.Divide, 2, 0, 4, 1, 3, 1)]
    [InlineData(TransformAdjustCalculation.SetValue, 7, 8, 9, 7, 8, 9)]
    public void TransformAdjust_AppliesOperationAndUndoRestores(TransformAdjustCalculation calc, float ax, float ay, float az, float ex, float ey, float ez)
    {
        var go = new GameObject("Box");
        go.transform.position = new Vector3(2, 3, 4);
        var adjust = go.AddComponent<TransformAdjust>();
        adjust.targetCaculation = calc;
        adjust.adjustValue = new Vector3(ax, ay, az);

        adjust.Adjust();
        Near(new Vector3(ex, ey, ez), go.transform.localPosition);
        // Undo must return to the value from before the single Adjust call, whatever the operation
        // was.
        adjust.UndoLastAdjust();
        Near(new Vector3(2, 3, 4), go.transform.localPosition);
    }

    [Fact]
    public void TransformAdjustRandom_OnStartAddsRandomValueInRange()
    {
        var go = new GameObject("Rock");
        var adjust = go.AddComponent<TransformAdjustRandom>();
        adjust.targetProperties = TransformProperties.Scale;
        adjust.randomStartValue = Vector3.one;
        adjust.randomEndValue = Vector3.one * 2;

        // One frame runs Start, which picks adjustValue between the start and end values and adds
        // it to the scale. Each scale axis therefore ends between 2 and 3.
        StandIn.RunFrames(1);

        Near(Vector3.one + adjust.adjustValue, go.transform.localScale);
        Assert.InRange(adjust.adjustValue.x, 1f, 2f);
        Assert.InRange(adjust.adjustValue.z, 1f, 2f);
    }

    [Fact]
    public void SnapTransformValue_RoundsPositionRotationAndScaleToUnits()
    {
        var go = new GameObject("Tile");
        go.transform.localPosition = new Vector3(1.3f, 0.12f, -0.61f);
        go.transform.localEulerAngles = new Vector3(0, 40, 0);
        go.transform.localScale = new Vector3(1.2f, 1, 1);
        var snap = go.AddComponent<SnapTransformValue>();
        snap.localPositionSnapUnit = new Vector3(0.25f, 0.25f, 0);
        snap.localRotationSnapUnit = Vector3.one * 15;
        snap.localScaleSnapUnit = Vector3.one * 0.5f;

        // Each axis rounds to the nearest multiple of its unit. Position x: 1.3 / 0.25 = 5.2 gives
        // 1.25. Position y: 0.12 gives 0. Position z, with unit 0, stays at -0.61. Rotation: 40 /
        // 15 ≈ 2.7 gives 45. Scale: 1.2 / 0.5 = 2.4 gives 1.
        snap.SnapValue();

        Near(new Vector3(1.25f, 0, -0.61f), go.transform.localPosition);
        Near(new Vector3(0, 45, 0), go.transform.localEulerAngles);
        Near(Vector3.one, go.transform.localScale);
    }

    [Fact]
    public void AnchorLocalPosition_MovesToScaledPositionChildrenStay()
    {
        var root = new GameObject("Root");
        var item = Child(root.transform, "Item", new Vector3(2, 4, 6));
        var child = Child(item.transform, "Child", new Vector3(1, 0, 0));
        var anchor = item.AddComponent<AnchorLocalPosition>();
        anchor.anchorValue = new Vector3(0.5f, 0.5f, 1);

        // The local position is multiplied per axis by anchorValue: (2, 4, 6) × (0.5, 0.5, 1) =
        // (1, 2, 6). The child keeps its world position (3, 4, 6), so its local offset grows from
        // (1, 0, 0) to (2, 0, 0).
        anchor.SetToAnchorPositionWithoutChangeChildren();

        Near(new Vector3(1, 2, 6), item.transform.localPosition);
        Near(new Vector3(3, 4, 6), child.transform.position);
    }

    [Fact]
    public void PivotBottomOffset_MeasuresLowestVertexAndGroundsObject()
    {
        var go = new GameObject("Rock");
        go.transform.position = new Vector3(1, 2, 0);
        go.AddComponent<MeshFilter>().sharedMesh = MeshOf(1, new Vector3(0, 1, 0), new Vector3(0, -0.5f, 0), new Vector3(1, 0, 0));
        var pivot = go.AddComponent<PivotBottomOffset>();

        // CaculateOffset runs first to fill lowest and offset. Of the vertex heights 1, -0.5 and
        // 0, the lowest is -0.5, and offset is its negation. SetGroudPosition then puts the pivot
        // at y = 0.5, so the lowest vertex touches y = 0.
        pivot.CaculateOffset();
        pivot.SetGroudPosition();

        Assert.Equal(-0.5f, pivot.lowest);
        Assert.Equal(0.5f, pivot.offset);
        Near(new Vector3(1, 0.5f, 0), go.transform.position);
    }

    [Fact]
    public void GridSetPosition_LaysOutActiveChildrenInPlay()
    {
        var root = new GameObject("Grid");
        var children = new List<GameObject>();
        for (int i = 0; i < 7; i++)
        {
            children.Add(Child(root.transform, "Item" + i, Vector3.zero));
        }
        children[1].SetActive(false);
        var grid = root.AddComponent<GridSetPosition>();
        grid.targetRoot = root.transform;
        grid.columnCount = 2;
        grid.rowCount = 2;
        grid.offset = new Vector3(10, 5, 10);
        grid.startPosition = new Vector3(1, 0, 0);

        // The inactive Item1 is skipped and left unmoved, leaving six active items numbered 0 to 5
        // in child order. Columns step x by 10 from 1, rows step z by 10, and each full 2 × 2
        // layer steps y by 5. Item4 is number 3 (column 1, row 1, layer 0), giving (11, 0, 10).
        // Item6 is number 5 (column 1, row 0, layer 1), giving (11, 5, 0).
        StandIn.RunFrames(1);

        Assert.Equal(6, grid.activeCount);
        Near(new Vector3(11, 0, 10), children[4].transform.localPosition);
        Near(new Vector3(11, 5, 0), children[6].transform.localPosition);
        Near(Vector3.zero, children[1].transform.localPosition);
    }

    [Fact]
    public void AxisForward_FindsSiblingTargetAndLooksAtItWithRoll()
    {
        var root = new GameObject("Root");
        var gun = Child(root.transform, "Gun", Vector3.zero);
        var target = Child(root.transform, "GunTarget", new Vector3(10, 0, 0));
        var axis = gun.AddComponent<AxisForward>();
        // Reset links targetTransform to the sibling named "GunTarget". The roll of 90 is set
        // afterwards and applied on the next frame. Forward points at the target on +x, and the
        // roll turns the up axis to world forward.
        axis.Reset();
        axis.rotationAdjust = 90;

        StandIn.RunFrames(1);

        Assert.Same(target.transform, axis.targetTransform);
        Near(Vector3.right, gun.transform.forward);
        Near(Vector3.forward, gun.transform.up);
    }

    [Fact]
    public void TransformTrack_CopiesFlaggedAxesOfTarget()
    {
        var pointer = new GameObject("Pointer");
        pointer.transform.position = new Vector3(1, 2, 3);
        var target = new GameObject("Button");
        target.transform.position = new Vector3(4, 5, 6);
        target.transform.eulerAngles = new Vector3(30, 60, 0);
        var track = pointer.AddComponent<TransformTrack>();
        track.Reset();
        track.trackPositionFlag = new Vector3(1, 0, 2);
        track.trackRotationFlag = new Vector3(0, 1, 0);
        track.targetTrackPositionTransform = target.transform;
        track.targetTrackRotationTransform = target.transform;

        // Position flags scale the target's axis, and a zero flag keeps the pointer's own value: x
        // is 4 × 1 = 4, y stays 2, z is 6 × 2 = 12. The rotation flag copies only y = 60 and keeps
        // x at 0.
        track.TrackInfo();

        Near(new Vector3(4, 2, 12), pointer.transform.position);
        Near(new Vector3(0, 60, 0), pointer.transform.eulerAngles);
    }

    [Fact]
    public void TransformCenterPositionTrack_PutsCentreAtBoundingBoxMiddle()
    {
        var center = new GameObject("Center");
        var track = center.AddComponent<TransformCenterPositionTrack>();
        track.Reset();
        foreach (var p in new[] { new Vector3(0, 1, 0), new Vector3(2, 3, 0), new Vector3(10, 1, 4) })
        {
            var item = new GameObject("Item");
            item.transform.position = p;
            track.itemList.Add(item.transform);
        }

        // The centre is the middle of the items' bounds, not their average. x spans 0 to 10,
        // giving 5 (the mean would be 4). y spans 1 to 3, giving 2, and z spans 0 to 4, giving 2.
        StandIn.RunFrames(1);

        Near(new Vector3(5, 2, 2), center.transform.position);
    }

    [Fact]
    public void SetGroundPosition_SnapsOntoHighestColliderInRange()
    {
        new GameObject("Low").AddComponent<BoxCollider>().transform.position = new Vector3(0, 4, 0);
        new GameObject("High").AddComponent<BoxCollider>().transform.position = new Vector3(0, 5, 0);
        var trigger = new GameObject("Trigger").AddComponent<BoxCollider>();
        trigger.transform.position = new Vector3(0, 5.2f, 0);
        trigger.isTrigger = true;
        var go = new GameObject("Tree");
        go.transform.position = new Vector3(0, 5, 0);
        go.AddComponent<BoxCollider>();
        // The component type is looked up by name in the assembly of TransformAdjust, and
        // SetTOGround is called through reflection.
        var setter = go.AddComponent(typeof(TransformAdjust).Assembly.GetType("SetGroundPosition"));

        setter.GetType().GetMethod("SetTOGround").Invoke(setter, null);

        // With unit boxes, High's top face is at 5.5 and Low's at 4.5. The expected height sits
        // just above High, and the trigger at 5.2 does not lift the tree any higher.
        Near(new Vector3(0, 5.55f, 0), go.transform.position);
        Assert.True(go.activeSelf);
    }

    /// <summary>
    /// A plain oldName is replaced inside the name, while "*" replaces the whole name. With
    /// addTailMark, the target becomes a suffix, added only when the name does not already end with
    /// it.
    /// </summary>
    [Theory]
    [InlineData("Rock_01", "_01", "_02", false, "Rock_02")]
    [InlineData("Rock_01", "*", "Stone", false, "Stone")]
    [InlineData("Rock_LOD", "*", "_LOD", true, "Rock_LOD")]
    [InlineData("Rock", "*", "_LOD", true, "Rock_LOD")]
    public void MultipleRename_RenameGameObject(string name, string oldName, string target, bool tail, string expected)
    {
        var rename = new GameObject(name).AddComponent<MultipleRename>();
        rename.oldName = oldName;
        rename.targetName = target;
        rename.addTailMark = tail;

        rename.RenameGameObject();

        Assert.Equal(expected, rename.gameObject.name);
    }

    [Theory]
    [InlineData("Cube (3)", "Cube")]
    [InlineData("Cube (a)", "Cube (a)")]
    [InlineData("Cube)3", "Cube")]
    public void MultipleRename_TrimsDuplicationTrail(string name, string expected)
    {
        var rename = new GameObject(name).AddComponent<MultipleRename>();

        // A trailing " (digits)" is dropped, but letters inside the brackets keep the name as it
        // is. A ")" followed by digits is cut as well, down to "Cube".
        rename.RenameWithTrimDuplicationTrail();

        Assert.Equal(expected, rename.gameObject.name);
    }

    [Fact]
    public void TriangleCounter_WritesOwnAndChildTrianglesIntoName()
    {
        var go = new GameObject("Rock:7");
        go.AddComponent<MeshFilter>().sharedMesh = MeshOf(12);
        var child = Child(go.transform, "Moss", Vector3.zero);
        child.AddComponent<SkinnedMeshRenderer>().sharedMesh = MeshOf(2);
        child.SetActive(false);
        var counter = go.AddComponent<TriangleCounter>();
        counter.includeChildrend = true;
        counter.includeInactive = true;

        // The object's own 12 triangles plus the inactive child's 2 give 14. The count after ':'
        // is replaced, so the second call leaves "Rock:14" rather than adding another count.
        counter.CountTriangle();
        counter.CountTriangle();

        Assert.Equal("Rock:14", go.name);
    }

    [Fact]
    public void SetSortingLayerAndOrder_SetsLayerOnAllRenderersKeepingOrders()
    {
        var root = new GameObject("Props");
        var a = Child(root.transform, "A", Vector3.zero).AddComponent<SpriteRenderer>();
        a.sortingOrder = 3;
        var b = Child(root.transform, "B", Vector3.zero).AddComponent<SpriteRenderer>();
        b.sortingOrder = 5;
        b.gameObject.SetActive(false);
        var setter = root.AddComponent<SetSortingLayerAndOrder>();
        setter.targetLayer = "fg";

        // The inactive B is collected too, so both renderers take layer "fg" while each keeps its
        // own order, 3 and 5.
        setter.GetRendererList();
        setter.SetSameSortingLayer();

        Assert.Equal(2, setter.rendererList.Count);
        Assert.Equal(("fg", 3), (a.sortingLayerName, a.sortingOrder));
        Assert.Equal(("fg", 5), (b.sortingLayerName, b.sortingOrder));
    }

    [Fact]
    public void SetGameObjectLayer_SetsNamedLayerOnObjectAndChildrenInAwake()
    {
        var go = new GameObject("Lake");
        var child = Child(go.transform, "Shore", Vector3.zero);
        // The object stays inactive while the component is added, so its Awake runs only at
        // SetActive(true), after targetlayerName is set. "Water" is Unity's built-in layer 4, and
        // the child gets it as well.
        go.SetActive(false);
        go.AddComponent<SetGameObjectLayer>().targetlayerName = "Water";

        go.SetActive(true);

        Assert.Equal(4, go.layer);
        Assert.Equal(4, child.layer);
    }

    [Fact]
    public void RectTransformInfoViewer_ShowsPlaceInParentAndReanchorsThere()
    {
        var parent = new GameObject("Panel", typeof(RectTransform));
        ((RectTransform)parent.transform).sizeDelta = new Vector2(200, 100);
        var item = Child(parent.transform, "Icon", Vector3.zero).AddComponent<RectTransformInfoViewer>();
        var rect = (RectTransform)item.gameObject.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(40, 20);
        rect.anchoredPosition = new Vector2(50, -25);
        item.targetRect = rect;

        // After one frame, valueInfo holds the place in the parent. With centred anchors, x is (50
        // + 100) / 200 = 0.75 and y is (-25 + 50) / 100 = 0.25. Moving both anchors there must
        // leave the 40 × 20 size and the local position unchanged.
        StandIn.RunFrames(1);
        Vector3 before = rect.localPosition;
        item.SetAllAnchorToParentAnchor();

        Assert.Equal(new Vector2(0.75f, 0.25f), item.valueInfo.inParentAnchor);
        Assert.Equal(new Vector2(0.75f, 0.25f), rect.anchorMin);
        Assert.Equal(new Vector2(0.75f, 0.25f), rect.anchorMax);
        Assert.Equal(new Vector2(40, 20), rect.rect.size);
        Near(before, rect.localPosition);
    }

    [Fact]
    public void ImageSpriteSizeSetter_SetSpriteFitsIntoViewKeepingAspect()
    {
        var go = new GameObject("Icon");
        go.AddComponent<Image>();
        var setter = go.AddComponent<ImageSpriteSizeSetter>();
        setter.setNativeSize = false;
        setter.viewSize = new Vector2(96, 96);

        // Fitting keeps the aspect ratio within 96 × 96. The 200 × 100 sprite scales by
        // min(96/200, 96/100) = 0.48 to 96 × 48. The later 100 × 200 sprite comes out as 48 × 96.
        setter.SetSprite(Sprite.Create(new Texture2D(200, 100), new Rect(0, 0, 200, 100), Vector2.one * 0.5f));

        Assert.Equal(new Vector2(96, 48), go.GetComponent<RectTransform>().rect.size);

        // A sprite set while the setter is disabled is fitted once it is enabled again.
        StandIn.RunFrames(1);
        setter.enabled = false;
        setter.SetSprite(Sprite.Create(new Texture2D(100, 200), new Rect(0, 0, 100, 200), Vector2.one * 0.5f));
        setter.enabled = true;
        StandIn.RunFrames(1);
        Assert.Equal(new Vector2(48, 96), go.GetComponent<RectTransform>().rect.size);
    }

    [Fact]
    public void ColorShow_ShowsTextColourAndAppendsIt()
    {
        var text = new GameObject("Label").AddComponent<Text>();
        text.color = Color.red;
        var show = text.gameObject.AddComponent<ColorShow>();
        show.targetText = text;

        StandIn.RunFrames(1);
        // Red reads as the bytes 255, 0, 0, 255. Each call appends the value on a new line and
        // adds a list entry, so two calls give two lines and two entries.
        show.AddColorValueStringToText();
        show.AddColorValueStringToText();

        Assert.Equal("255, 0, 0, 255", show.currentMax.value);
        Assert.Equal("255, 0, 0, 255\n255, 0, 0, 255", text.text);
        Assert.Equal(2, show.colorList.Count);
    }

    [Fact]
    public void ModNumbers_ReducesFractionEachFrame()
    {
        var mod = new GameObject("Fraction").AddComponent<ModNumbers>();
        mod.numerator = 12;
        mod.denominator = 18;

        // 12 and 18 share a factor of 6, so the frame's update gives 2 / 3.
        StandIn.RunFrames(1);

        Assert.Equal((2, 3), (mod.resultNumerator, mod.resultDenominator));
    }

    [Fact]
    public void SelectorTextCondition_SelectKeepsTextsPassingFontCulls()
    {
        Font arial = new Font("Arial"), comic = new Font("Comic");
        var root = new GameObject("Canvas");
        var texts = new List<Text>();
        foreach (var (font, style) in new[] { (arial, FontStyle.Bold), (comic, FontStyle.Bold), (comic, FontStyle.Normal) })
        {
            var t = Child(root.transform, "T", Vector3.zero).AddComponent<Text>();
            t.font = font;
            t.fontStyle = style;
            texts.Add(t);
        }
        var condition = root.AddComponent<SelectorTextCondition>();
        condition.Reset();
        condition.exceptFonts.Add(arial);
        condition.expectFontsStyle.Add(FontStyle.Bold);

        // Reset links targetSelector. Select keeps the texts whose font is not Arial and whose
        // style is Bold, which leaves only the bold Comic text.
        condition.targetSelector.Select();

        Assert.Equal(new List<Component> { texts[1] }, condition.targetSelector.results);
    }

    [Fact]
    public void SelectorTransformCondition_CullsByLocalValues()
    {
        var root = new GameObject("Root");
        root.transform.eulerAngles = new Vector3(30, 0, 0);
        var a = Child(root.transform, "A", new Vector3(1, 0, 0));
        var b = Child(root.transform, "B", new Vector3(3, 0, 0));
        var c = Child(root.transform, "C", new Vector3(5, 0, 0));
        c.transform.localEulerAngles = new Vector3(20, 0, 0);
        var condition = root.AddComponent<SelectorTransformCondition>();
        condition.Reset();
        condition.targetSelector.results.AddRange(new Component[] { a.transform, b.transform, c.transform });

        condition.targetValue = 2;
        condition.flag = 1;
        // Local values decide, not world ones. Against 2 with flag 1, A (x 1) is culled while B
        // (3) and C (5) stay. Against 0 with flag 0, C is culled for its local x rotation of 20. B
        // stays, even though its world rotation carries the root's 30 tilt.
        condition.CullTranformLocalPositionX();
        condition.targetValue = 0;
        condition.flag = 0;
        condition.CullTranformLocalRotationX();

        Assert.Equal(new List<Component> { b.transform }, condition.targetSelector.results);
    }

    [Fact]
    public void TerrainDataViewer_FreshDataListsTerrainContent()
    {
        GameObject pine = new GameObject("Pine"), oak = new GameObject("Oak"), grass = new GameObject("Grass");
        Texture2D sand = new Texture2D(4, 4), flower = new Texture2D(4, 4);
        var go = new GameObject("Terrain");
        go.AddComponent<Terrain>().terrainData = new TerrainData
        {
            treePrototypes = new[] { new TreePrototype { prefab = pine }, new TreePrototype { prefab = oak } },
            treeInstances = new[] { new TreeInstance { prototypeIndex = 1 }, new TreeInstance { prototypeIndex = 0 }, new TreeInstance { prototypeIndex = 1 } },
            splatPrototypes = new[] { new SplatPrototype { texture = sand } },
            detailPrototypes = new[] { new DetailPrototype { prototype = grass }, new DetailPrototype { prototype = grass, prototypeTexture = flower }, new DetailPrototype { prototypeTexture = flower } },
        };
        var viewer = go.AddComponent<TerrainDataViewer>();
        viewer.Reset();

        // The trees give pine and oak and three instances. Grass, named by two detail prototypes,
        // is listed once, and so is flower. The instances' prototype indices 1, 0, 1 come out as
        // treeId 0, 1.
        viewer.FreshData();

        Assert.Equal(new[] { pine, oak }, viewer.prefabs);
        Assert.Equal(3, viewer.treeCount);
        Assert.Equal(new[] { sand }, viewer.terrainTextures);
        Assert.Equal(new[] { grass }, viewer.detailObject);
        Assert.Equal(new Texture[] { flower }, viewer.detailTexture);
        Assert.Equal(new[] { 0, 1 }, viewer.treeId);
    }

    [Theory]
    [InlineData(TerrainPlaneSetter.TerrainSetterMode.TargetHeight, 0.3f, 0.6f)]
    [InlineData(TerrainPlaneSetter.TerrainSetterMode.OnlyIncreaseHeight, 0.8f, 0.9f)]
    [InlineData(TerrainPlaneSetter.TerrainSetterMode.OnlyDecreaseHeigh, 0.8f, 0.6f)]
    public void TerrainPlaneSetter_ConvertsAndWritesHeightByMode(TerrainPlaneSetter.TerrainSetterMode mode, float ground, float expected)
    {
        var go = new GameObject("Terrain");
        go.transform.position = new Vector3(10, 0, 0);
        var data = new TerrainData { size = new Vector3(64, 600, 64) };
        data.SetHeights(2, 4, new[,] { { ground } });
        go.AddComponent<Terrain>().terrainData = data;
        var setter = go.AddComponent<TerrainPlaneSetter>();
        setter.Reset();
        var world = new Vector3(15, 300, 7);

        // World (15, 300, 7) maps to heightmap index (2, 4) and height 0.5 of the 600 size.
        // Mapping back lands on the grid point: 10 + 2 × 2 = 14 and 4 × 2 = 8. Each index step is
        // therefore 2 world units here, and the original 15 and 7 are not restored.
        Near(new Vector3(2, 0.5f, 4), setter.WorldToTerrainPostion(world));
        Near(new Vector3(14, 300, 8), setter.TerrainToWorldPosition(new Vector3(2, 0.5f, 4)));
        float[,] heights = setter.CheckTerrainHeightValue(new[,] { { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0f, 0f }, { 0f, 0f, 0.9f } }, ref world, 60, mode);

        // heights[4, 2] is z row 4, x column 2, the cell the world point falls in. Against the
        // array's 0.9 and a target of 0.6, TargetHeight writes 0.6, OnlyIncreaseHeight keeps the
        // higher 0.9, and OnlyDecreaseHeigh takes the lower 0.6.
        Assert.Equal(expected, heights[4, 2], 4);
    }

    [Fact]
    public void SpriteAnimation_PlaysFramesThenStopsAfterLoops()
    {
        var data = new GameObject("Anim").AddComponent<SpriteAnimationData>();
        for (int i = 0; i < 5; i++)
        {
            data.spriteList.Add(Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero));
        }
        // The fifth sprite becomes stopSprite and is removed from the list, leaving four frames to
        // play.
        data.stopSprite = data.spriteList[4];
        data.spriteList.RemoveAt(4);
        data.fpsCountPerSecond = 4;
        data.CaculateAnimationInfo();
        var player = new GameObject("Coin").AddComponent<SpriteAnimation>();
        player.spriteRenderer = player.gameObject.AddComponent<SpriteRenderer>();
        player.spriteDatas = data;
        player.loop = 2;

        // 36 frames are 0.6 s at a 1/60 s step. At 4 fps that is the third frame, index 2, still
        // within the first of two loops.
        StandIn.RunFrames(36);
        Assert.Same(data.spriteList[2], player.spriteRenderer.sprite);
        Assert.True(player.playing);

        // Two loops of four frames take 2 s. By 2.1 s the player has stopped and shows stopSprite.
        StandIn.RunSeconds(1.5f);
        Assert.False(player.playing);
        Assert.Same(data.stopSprite, player.spriteRenderer.sprite);
    }

    [Fact]
    public void ToggleItem_SlidesToShowValueAtSpeed()
    {
        var go = new GameObject("Banner");
        var item = go.AddComponent<ToggleItem>();
        item.tweenItemRoot = go.transform;
        item.itemType = ToggleItem.ItemType.LocalPosition;
        item.showValue = new Vector3(100, 0, 0);
        item.SetSpeed(1, true);

        // The null entry in the list is passed over without stopping the real item.
        ToggleItem.Toggle(new List<ToggleItem> { item, null }, true);
        StandIn.RunFrames(30);
        // Speed 1 covers the full 100 in one second, so 30 frames reach 50. After 61 frames more
        // than a second has passed, so the item has arrived and stopped.
        Near(new Vector3(50, 0, 0), go.transform.localPosition);
        Assert.True(item.inActioning);

        StandIn.RunFrames(31);
        Near(new Vector3(100, 0, 0), go.transform.localPosition);
        Assert.False(item.inActioning);
    }

    [Fact]
    public void ProcessBar_FillSetsFirstValueThenMovesAtSpeed()
    {
        var bar = new GameObject("Bar").AddComponent<ProcessBar>();
        bar.slotImage = bar.gameObject.AddComponent<Image>();
        bar.tweenMoveSpeed = 1;

        // The first Fill sets the amount at once. The list Fill then moves it at 1 per second: 30
        // frames add 0.5 to reach 0.75, and 16 more cover the remaining 0.25 and stop at 1.
        bar.Fill(0.25f);
        Assert.Equal(0.25f, bar.slotImage.fillAmount);
        ProcessBar.Fill(new List<ProcessBar> { bar }, 1);
        StandIn.RunFrames(30);
        Assert.Equal(0.75f, bar.slotImage.fillAmount, 3);
        Assert.True(bar.inActioning);
        StandIn.RunFrames(16);
        Assert.Equal(1f, bar.slotImage.fillAmount);
        Assert.False(bar.inActioning);
    }

    [Fact]
    public void PropertyDisplayer_FillShowsTextAndBarsAndStateColour()
    {
        var go = new GameObject("Distance");
        var display = go.AddComponent<PropertyDisplayer>();
        display.trailStr = "/{0}";
        display.fullValue = 800;
        display.currentInfoText = Child(go.transform, "Cur", Vector3.zero).AddComponent<Text>();
        display.targetInfoText = Child(go.transform, "Tgt", Vector3.zero).AddComponent<Text>();
        display.current = Child(go.transform, "CurBar", Vector3.zero).AddComponent<ProcessBar>();
        display.target = Child(go.transform, "TgtBar", Vector3.zero).AddComponent<ProcessBar>();
        var arrow = Child(go.transform, "Arrow", Vector3.zero).AddComponent<Image>();
        display.targetValueGraphics.Add(arrow);

        // trailStr is formatted with fullValue. 123.9 shows as its whole part, 123, and is not
        // rounded up.
        display.Fill(123.9f);
        Assert.Equal("123/800", display.currentInfoText.text);
        Assert.Equal(0.155f, display.current.currentProces, 4);

        display.autoChageStateColor = true;
        // With target 200 below current 400 and autoChageStateColor on, the target graphics turn
        // red. The target bar fills 200 / 800 = 0.5.
        display.Fill(400, 200);
        Assert.Equal(("400/800", "200/800"), (display.currentInfoText.text, display.targetInfoText.text));
        Assert.Equal(200f, display.targetValue);
        Assert.Equal(400f, display.currentValue);
        Assert.Equal(0.5f, display.target.currentProces);
        Assert.Equal(Color.red, arrow.color);
    }

    [Fact]
    public void RoadAndBgCtrlMenus_SortADesignersRoadIntoSlopesAndFlyItemsIntoChanceBands()
    {
        var road = new GameObject("Hill").AddComponent<Road>();
        road.path = road.gameObject.AddComponent<Ferr2D_Path>();
        road.path.pathVerts = new List<Vector2> { new Vector2(0, 0), new Vector2(10, 0), new Vector2(12, 3), new Vector2(14, 0), new Vector2(24, 7), new Vector2(34, 7) };
        road.terrain = road.gameObject.AddComponent<Ferr2DT_PathTerrain>();

        // Segments run between consecutive verts and are typed by slope. A rise of 3 over 2 counts
        // as abrupt up or down, 7 over 10 as smooth, and zero rise as flat. smoothSegments joins
        // neighbouring flat and smooth segments that lie between abrupt ones, so 14 to 24 and 24
        // to 34 merge into one SmoothSlope run.
        road.CaculateSegmentState();

        Assert.Equal("(0,10,Flat)(10,12,abruptSlopeUp)(12,14,abruptSlopeDown)(14,24,SmoothSlope)(24,34,Flat)", string.Concat(road.roadSegmentState.ConvertAll(r => r.ToString())));
        Assert.Equal("(0,10,Flat)(14,34,SmoothSlope)", string.Concat(road.smoothSegments.ConvertAll(r => r.ToString())));

        // A path that steps back over its flat run: the vert falls inside the first stretch.
        road.path.pathVerts = new List<Vector2> { new Vector2(0, 0), new Vector2(20, 0), new Vector2(15, 3), new Vector2(30, 3) };
        // Although the path climbs 3 along the way, no slope segment results: the whole span from
        // 0 to 30 comes out as one Flat run.
        road.CaculateSegmentState();
        Assert.Equal("(0,30,Flat)", string.Concat(road.roadSegmentState.ConvertAll(r => r.ToString())));

        var bg = new GameObject("BgCtrl").AddComponent<BgCtrl>();
        bg.flyItemPrefabs = new[] { StandIn.NewPrefab("Nos"), StandIn.NewPrefab("Gun") };
        bg.flyItemPrefabs[0].AddComponent<FlyItem>().change = 1;
        bg.flyItemPrefabs[1].AddComponent<FlyItem>().change = 3;
        System.Func<int> gunsIn1000 = () =>
        {
            int guns = 0;
            for (int i = 0; i < 1000; i++)
            {
                guns += bg.GetItem() == bg.flyItemPrefabs[1] ? 1 : 0;
            }
            return guns;
        };

        // The first call fills the list from each prefab's FlyItem change, 1 and 3. Gun is
        // therefore drawn about 3 times in 4, around 750 of 1000.
        bg.CaculateItemChange();
        Assert.Equal(new List<float> { 1, 3 }, bg.flyItemChanceList);
        Assert.InRange(gunsIn1000(), 700, 800);

        // Chances short of one: the rest falls to either prefab, the last one too.
        bg.flyItemChanceList[0] = 0.2f;
        bg.flyItemChanceList[1] = 0.3f;
        bg.CaculateItemChange();
        // The expected Gun share is about 0.55 with the list left at 0.2 and 0.3. Once
        // recaculateFlyItemChange is set it is about 0.6, which matches 0.3 / (0.2 + 0.3).
        Assert.InRange(gunsIn1000(), 500, 600);
        bg.recaculateFlyItemChange = true;
        bg.CaculateItemChange();
        Assert.InRange(gunsIn1000(), 550, 650);
    }

    [Fact]
    public void InvokeRepeatingEvent_FiresAfterDelayThenEveryIntervalAndLogsErrors()
    {
        var repeat = new GameObject("Spawner").AddComponent<InvokeRepeatingEvent>();
        repeat.firstTimeDelay = 0.5f;
        repeat.repeatingInterval = 1;
        int calls = 0;
        repeat.actionEvent.AddListener(() => calls++);
        repeat.actionEvent.AddListener(() => throw new System.Exception("boom"));

        // Firing at 0.5, 1.5 and 2.5 s gives three calls within 2.6 s. The throwing listener is
        // logged each time, without stopping the counting listener or the later repeats.
        StandIn.RunSeconds(2.6f);

        Assert.Equal(3, calls);
        Assert.Equal(3, StandIn.Log.FindAll(l => l.Contains("action Exception :boom")).Count);
    }
}
