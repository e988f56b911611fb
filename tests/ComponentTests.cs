using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests : TestBase
{
    /// <summary>
    /// Records the value before the first frame, then each new value after a step. A frame that
    /// leaves it unchanged adds nothing, so the list shows transitions, not frames.
    /// </summary>
    static List<string> Changes(System.Func<string> read, int frames)
    {
        List<string> seen = new List<string> { read() };
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            if (read() != seen[seen.Count - 1])
            {
                seen.Add(read());
            }
        }
        return seen;
    }

    [Fact]
    public void LabelSubtractionStepsDownAndEndsOnTheGoal()
    {
        GameObject go = new GameObject("Money");
        DynamicLabel dynamic = go.AddComponent<DynamicLabel>();
        UILabel label = go.AddComponent<UILabel>();

        dynamic.StartLabelSubtraction(label, 1000, 505);

        // Text is empty before the first frame. The value then drops by 49 per change while it is
        // above the goal: 951, 902 … 510 makes ten values. The next step would pass 505, so it
        // lands on 505 exactly.
        List<string> expected = new List<string> { "" };
        for (long value = 951; value > 505; value -= 49)
        {
            expected.Add(value.ToString());
        }
        expected.Add("505");
        Assert.Equal(expected, Changes(delegate { return label.text; }, 40));
    }

    [Fact]
    public void LoadingCyclesTheSpinnerUntilStopped()
    {
        GameObject go = new GameObject("Loading");
        UIPanel panel = go.AddComponent<UIPanel>();
        LoadingObject loading = go.AddComponent<LoadingObject>();
        loading.mLoadingSprite = Host.Child(go, "Spinner").AddComponent<UISprite>();

        loading.StartLoading();
        // While loading, the panel depth is 100; StopLoading sets it to -1.
        Assert.Equal(100, panel.depth);
        List<string> expected = new List<string>();
        // The sprite index wraps after 9, so twelve readings go 0–9 and then 0, 1.
        for (int i = 0; i < 12; i++)
        {
            expected.Add("_common_loading_" + (i % 10));
        }
        Assert.Equal(expected, Changes(delegate { return loading.mLoadingSprite.spriteName; }, 24));

        loading.StopLoading();
        Assert.Equal(-1, panel.depth);
        // After StopLoading the spinner rests on frame 0 and stops changing.
        Assert.Equal(new List<string> { "_common_loading_0" }, Changes(delegate { return loading.mLoadingSprite.spriteName; }, 10));
    }

    [Fact]
    public void PieArrowsTurnToTheirValuesAndLabelsShowPercent()
    {
        GameObject go = new GameObject("Pie");
        PieGraphController pie = go.AddComponent<PieGraphController>();
        pie.m_listArrowTr = new List<TweenRotation>();
        List<UILabel> labels = new List<UILabel>();
        for (int i = 0; i < 2; i++)
        {
            GameObject slot = Host.Child(go, "Slot" + i);
            labels.Add(Host.Child(slot, "label_value").AddComponent<UILabel>());
            pie.m_listArrowTr.Add(Host.Child(slot, "Arrow").AddComponent<TweenRotation>());
        }
        // One frame before the coroutine so the labels already read "0%" from initialisation.
        Engine.Step();
        Assert.Equal("0%", labels[1].text);

        pie.StartCoroutine(pie.RotateArrows(new float[] { 0f, 0.25f }));
        Engine.RunFrames(20);

        Assert.Equal("0%", labels[0].text);
        Assert.Equal("25%", labels[1].text);
        // Each quarter turns the arrow 45° less: 0 gives 90° and 0.25 gives 45°.
        Assert.Equal(90f, pie.m_listArrowTr[0].transform.localRotation.eulerAngles.z, 2);
        Assert.Equal(45f, pie.m_listArrowTr[1].transform.localRotation.eulerAngles.z, 2);
    }

    static RecycleListItem Row(RecycleScrollView list, int number)
    {
        return list.transform.GetChild(number).GetComponent<RecycleListItem>();
    }

    static RecycleScrollView List(ArrayList data, int startIndex)
    {
        GameObject view = new GameObject("ScrollView");
        // The clip is 280 high, which at 40 per cell shows 7 rows. With m_extraBuffer 3 that gives
        // a pool of 10 rows (see childCount).
        view.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, -120f, 100f, 280f);
        UIScrollView scroll = view.AddComponent<UIScrollView>();
        scroll.movement = UIScrollView.Movement.Vertical;
        GameObject prefab = new GameObject("Row");
        RecycleListItem template = prefab.AddComponent<RecycleListItem>();
        template.m_background = prefab.AddComponent<UISprite>();
        template.m_background.height = 40;
        RecycleScrollView list = Host.Child(view, "List").AddComponent<RecycleScrollView>();
        list.m_scrollView = scroll;
        list.m_itemPrefab = prefab;
        list.m_cellHeight = 40;
        list.m_extraBuffer = 3;
        list.Init(data, startIndex);
        return list;
    }

    [Fact]
    public void RecycleListMovesRowsLeavingTheClipAPoolLengthOnAndBack()
    {
        ArrayList data = new ArrayList();
        for (int i = 0; i < 30; i++)
        {
            data.Add("entry " + i);
        }

        RecycleScrollView later = List(data, 5);
        // A start index of 5 fills the pool with entries 5 to 14.
        Assert.Equal(new object[] { "entry 5", "entry 14" }, new object[] { Row(later, 0).m_data, Row(later, 9).m_data });

        RecycleScrollView list = List(data, 0);
        UIScrollView scroll = list.m_scrollView;
        Assert.Equal(10, list.transform.childCount);
        Assert.Equal("entry 9", Row(list, 9).m_data);

        scroll.Drag(new Vector3(0f, 120f, 0f));
        Engine.Step();
        // A 120 drag (three cells) moves rows 0 and 1 a pool length on, to data 10 and 11. Row 2
        // is still inside the buffer and keeps 2.
        Assert.Equal(new int[] { 10, 11, 2 }, new int[] { Row(list, 0).m_dataIndex, Row(list, 1).m_dataIndex, Row(list, 2).m_dataIndex });
        Assert.Equal("entry 11", Row(list, 1).m_data);
        // A row sits at -m_cellHeight × its data index: 11 × 40 gives -440.
        Assert.Equal(-440f, Row(list, 1).transform.localPosition.y, 3);

        scroll.Drag(new Vector3(0f, -120f, 0f));
        Engine.RunFrames(2);
        // Dragging back returns the moved rows to their first indices and positions.
        Assert.Equal(new int[] { 0, 1, 2 }, new int[] { Row(list, 0).m_dataIndex, Row(list, 1).m_dataIndex, Row(list, 2).m_dataIndex });
        Assert.Equal("entry 1", Row(list, 1).m_data);
        Assert.Equal(-40f, Row(list, 1).transform.localPosition.y, 3);
    }

    static float CameraSize(int screenWidth)
    {
        Screen.width = screenWidth;
        GameObject go = new GameObject("2DCamera");
        AppSetting setting = go.AddComponent<AppSetting>();
        setting.mCamera = go.AddComponent<Camera>();
        setting.mResoultion = new Vector2(720, 1280);
        Engine.Step();
        return setting.mCamera.orthographicSize;
    }

    [Fact]
    public void CameraSizeFitsTheDesignWidthOnNarrowScreensOnly()
    {
        // With the 720×1280 design, a screen narrow enough to cut the design width gets a larger
        // size. At 1440 the width fits and the size stays 1.
        Assert.Equal(1.21875f, CameraSize(1080), 0.0001f);
        Assert.Equal(1f, CameraSize(1440), 0.0001f);
    }

    [Fact]
    public void LookAtCameraTurnsTowardItsTarget()
    {
        LookAtCamera look = new GameObject("Sign").AddComponent<LookAtCamera>();
        look.m_LookAtTarget = new GameObject("Camera").transform;
        look.m_LookAtTarget.position = new Vector3(10f, 0f, 0f);
        Engine.Step();
        Assert.Equal(1f, look.transform.forward.x, 4);

        look.m_LookAtTarget.position = new Vector3(0f, 0f, -10f);
        Engine.Step();
        Assert.Equal(-1f, look.transform.forward.z, 4);
    }

    [Fact]
    public void LanguageNamesConvertBothWays()
    {
        string[] codes = { Language.KOREAN, Language.ENGLISH, Language.CHINESE_SIMPLIFIED, Language.CHINESE_TRADITION, Language.JAPANESE,
            Language.GERMAN, Language.FRENCH, Language.SPANISH, Language.INDONESIA, Language.MALAYSIA };
        HashSet<string> names = new HashSet<string>();
        foreach (string code in codes)
        {
            string name = Language.convertLanguageFormalName(code);
            names.Add(name);
            Assert.Equal(code, Language.convertLanguageISOName(name));
        }
        // Every formal name is distinct, so the reverse lookup cannot confuse two codes.
        Assert.Equal(codes.Length, names.Count);
        Assert.Equal("한국어", Language.convertLanguageFormalName("ko"));
        Assert.Equal("de", Language.convertLanguageISOName("Deutsch"));
        // Unknown inputs map to an empty string in both directions, never to null.
        Assert.Equal("", Language.convertLanguageFormalName("xx"));
        Assert.Equal("", Language.convertLanguageISOName("Klingon"));
    }
}
