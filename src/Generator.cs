using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board and its figures: builds the 10x10 map of nodes ([x,y], y=0 the bottom row) and the
/// table of figure forms, deals the three figures, clears full rows and columns, checks for game
/// over and runs the events of the modes.
/// </summary>
public class Generator : MonoBehaviour
{
    private static Generator instance;

    public Node[,] mapNodes = new Node[FieldConst.maxMapSizeX, FieldConst.maxMapSizeY];
    public Dictionary<Enums.FigureForm, FigureVariantStruct> mapFigures = new Dictionary<Enums.FigureForm, FigureVariantStruct>();

    public FigureGroup figure_group_left;
    public FigureGroup figure_group_bottom;
    public FigureGroup figure_group_right;

    [HideInInspector] public int count_figure_candidate;
    [HideInInspector] public int count_hod_for_daynight_mode;

    [SerializeField] private GameObject prefabNode;
    [SerializeField] private Transform parentMap;
    [SerializeField] private GameObject prefabScoreText;
    [SerializeField] private GameObject prefabLineEffect;
    [SerializeField] private GameObject nightSprite;

    [Space]
    [SerializeField] private int scoreForLine = 10;
    [SerializeField] private int countMashroomNodes = 4;
    [SerializeField] private int countBreakeNodes = 12;

    private List<Node> listMashroomNodes = new List<Node>();

    public static Generator GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// The three figure slots: left, bottom, right.
    /// </summary>
    public FigureGroup[] FigureGroups
    {
        get { return new FigureGroup[] { figure_group_left, figure_group_bottom, figure_group_right }; }
    }

    void Awake()
    {
        instance = this;

        for (int x = 0; x < FieldConst.maxMapSizeX; x++)
        {
            for (int y = 0; y < FieldConst.maxMapSizeY; y++)
            {
                GameObject node = Instantiate(prefabNode);
                node.transform.SetParent(parentMap);
                node.transform.position = new Vector3(-FieldConst.xStartOffset + x * FieldConst.xOffset,
                    -FieldConst.yStartOffset + y * FieldConst.yOffset, 0f);
                mapNodes[x, y] = node.GetComponent<Node>();
                mapNodes[x, y].mapPos = new FigurePos(x, y);
            }
        }

        InitFigures();
    }

    #region Figures

    /// <summary>
    /// Every form with its cells; the forms of one family follow each other by a quarter turn
    /// clockwise, the last turning back into the first.
    /// </summary>
    void InitFigures()
    {
        AddForms(Enums.ColorNode.GREEN, "00", Enums.FigureForm.DOT);
        AddForms(Enums.ColorNode.GREEN, "00 10 01 11", Enums.FigureForm.CUBE_2x2);
        AddForms(Enums.ColorNode.GREEN, "00 10 20 01 11 21 02 12 22", Enums.FigureForm.CUBE_3x3);
        AddForms(Enums.ColorNode.GREEN, "00 10 01 11 21 12 22", Enums.FigureForm.CUBE_7x7_LEFT, Enums.FigureForm.CUBE_7x7_RIGHT);

        AddForms(Enums.ColorNode.BLUE, "00 01", Enums.FigureForm.LINE_2_VERTICAL, Enums.FigureForm.LINE_2_HORISONTAL);
        AddForms(Enums.ColorNode.BLUE, "00 01 02", Enums.FigureForm.LINE_3_VERTICAL, Enums.FigureForm.LINE_3_HORISONTAL);
        AddForms(Enums.ColorNode.BLUE, "00 01 02 03", Enums.FigureForm.LINE_4_VERTICAL, Enums.FigureForm.LINE_4_HORISONTAL);
        AddForms(Enums.ColorNode.BLUE, "00 01 02 03 04", Enums.FigureForm.LINE_5_VERTICAL, Enums.FigureForm.LINE_5_HORISONTAL);

        AddForms(Enums.ColorNode.YELLOW, "00 01 10", Enums.FigureForm.ANGLE_3_LEFT, Enums.FigureForm.ANGLE_3_TOP,
            Enums.FigureForm.ANGLE_3_RIGHT, Enums.FigureForm.ANGLE_3_BOTTOM);
        AddForms(Enums.ColorNode.YELLOW, "00 01 02 10", Enums.FigureForm.ANGLE_4_LEFT, Enums.FigureForm.ANGLE_4_TOP,
            Enums.FigureForm.ANGLE_4_RIGHT, Enums.FigureForm.ANGLE_4_BOTTOM);
        AddForms(Enums.ColorNode.YELLOW, "00 01 02 10 20", Enums.FigureForm.ANGLE_5_LEFT, Enums.FigureForm.ANGLE_5_TOP,
            Enums.FigureForm.ANGLE_5_RIGHT, Enums.FigureForm.ANGLE_5_BOTTOM);
        AddForms(Enums.ColorNode.YELLOW, "00 10 11 12", Enums.FigureForm.FINGER_1_TOP, Enums.FigureForm.FINGER_1_RIGHT,
            Enums.FigureForm.FINGER_1_BOTTOM, Enums.FigureForm.FINGER_1_LEFT);
        AddForms(Enums.ColorNode.YELLOW, "00 10 20 11 12", Enums.FigureForm.FINGER_2_TOP, Enums.FigureForm.FINGER_2_RIGHT,
            Enums.FigureForm.FINGER_2_BOTTOM, Enums.FigureForm.FINGER_2_LEFT);
        AddForms(Enums.ColorNode.YELLOW, "00 10 20 30 11", Enums.FigureForm.FINGER_3_TOP, Enums.FigureForm.FINGER_3_RIGHT,
            Enums.FigureForm.FINGER_3_BOTTOM, Enums.FigureForm.FINGER_3_LEFT);

        AddForms(Enums.ColorNode.RED, "10 01 11 21 12", Enums.FigureForm.X);
        AddForms(Enums.ColorNode.RED, "10 11 12 01", Enums.FigureForm.T_LEFT, Enums.FigureForm.T_TOP,
            Enums.FigureForm.T_RIGHT, Enums.FigureForm.T_BOTTOM);
        AddForms(Enums.ColorNode.RED, "00 01 02 11 12", Enums.FigureForm.P_LEFT, Enums.FigureForm.P_TOP,
            Enums.FigureForm.P_RIGHT, Enums.FigureForm.P_BOTTOM);
        AddForms(Enums.ColorNode.RED, "00 10 11 21 22", Enums.FigureForm.ZIG_TOP, Enums.FigureForm.ZIG_RIGHT,
            Enums.FigureForm.ZIG_BOTTOM, Enums.FigureForm.ZIG_LEFT);
        AddForms(Enums.ColorNode.RED, "01 11 10 20", Enums.FigureForm.Z_LEFT, Enums.FigureForm.Z_TOP);
        AddForms(Enums.ColorNode.RED, "00 10 11 21", Enums.FigureForm.Z2_LEFT, Enums.FigureForm.Z2_TOP);
        AddForms(Enums.ColorNode.RED, "00 01 02 11 20 21 22", Enums.FigureForm.H_LEFT, Enums.FigureForm.H_TOP);
    }

    /// <summary>
    /// cells: "xy" pairs of the first form. Figure elements stand 0.3 apart, centred on the figure,
    /// and the figure's collider covers them.
    /// </summary>
    void AddForms(Enums.ColorNode color, string cells, params Enums.FigureForm[] forms)
    {
        List<FigurePos> shape = new List<FigurePos>();
        foreach (string cell in cells.Split(' '))
            shape.Add(new FigurePos(cell[0] - '0', cell[1] - '0'));

        for (int i = 0; i < forms.Length; i++)
        {
            int width = 0, height = 0;
            foreach (FigurePos el in shape)
            {
                width = System.Math.Max(width, el.x + 1);
                height = System.Math.Max(height, el.y + 1);
            }

            FigureVariantStruct figure = new FigureVariantStruct();
            figure.listFP = shape;
            figure.colorFigure = color;
            figure.count_rotate_variants = forms.Length;
            figure.nextRotateForm = forms.Length > 1 ? forms[(i + 1) % forms.Length] : Enums.FigureForm.NONE;
            figure.position2D = new Vector2(-(width - 1) * 0.15f, -(height - 1) * 0.15f);
            figure.scaleColl2D = new Vector2(width * 0.3f, height * 0.3f);
            mapFigures[forms[i]] = figure;

            // A quarter turn clockwise takes (x, y) to (y, -x); the shape is moved back to x >= 0.
            List<FigurePos> turned = new List<FigurePos>();
            foreach (FigurePos el in shape)
                turned.Add(new FigurePos(el.y, width - 1 - el.x));
            shape = turned;
        }
    }

    public void ShowFigureGroup()
    {
        foreach (FigureGroup group in FigureGroups)
            group.gameObject.SetActive(true);
    }

    public void HideFigureGroup()
    {
        foreach (FigureGroup group in FigureGroups)
            group.gameObject.SetActive(false);
    }

    public void ClearAllFigure()
    {
        foreach (FigureGroup group in FigureGroups)
        {
            group.ClearForm(true);
            group.isActive = false;
            group.current = Enums.FigureForm.NONE;
        }
    }

    /// <summary>
    /// Three new figures, coloured by their form, each with a chip skin picked from the selected ones.
    /// </summary>
    public void GenerateFigureInGame()
    {
        List<Enums.FigureForm> forms = new List<Enums.FigureForm>(mapFigures.Keys);
        foreach (FigureGroup group in FigureGroups)
            InitFigure(group, forms[Random.Range(0, forms.Count)]);

        count_figure_candidate = FigureGroups.Length;
        SaveManager.GetInstance().SM_setFigureReserv(Core.GetModeGame);
    }

    /// <summary>
    /// Reads "left^bottom^right" as SaveManager writes it; a placed figure is saved as NONE.
    /// </summary>
    public void GenerateReservFigure(string reserv)
    {
        string[] forms = reserv.Split('^');
        count_figure_candidate = 0;
        for (int i = 0; i < forms.Length; i++)
        {
            Enums.FigureForm form = (Enums.FigureForm)int.Parse(forms[i]);
            if (form == Enums.FigureForm.NONE)
                continue;
            InitFigure(FigureGroups[i], form);
            count_figure_candidate++;
        }

        if (count_figure_candidate == 0)
            GenerateFigureInGame();
    }

    void InitFigure(FigureGroup group, Enums.FigureForm form)
    {
        List<Enums.SkinNode> skins = StaticUserData.SkinChips;
        group.currentColorNode = mapFigures[form].colorFigure;
        group.currentSkinNode = skins[Random.Range(0, skins.Count)];
        group.InitFigure(form);
    }

    /// <summary>
    /// Turns after a turn of a figure: its new form is saved and the board checked again.
    /// </summary>
    public void FinishRotateFigureAnim()
    {
        SaveManager.GetInstance().SM_setFigureReserv(Core.GetModeGame);
        CheckToGameOver();
    }

    #endregion

    #region Map

    public void ClearMap()
    {
        foreach (Node node in mapNodes)
        {
            node.isBusy = false;
            node.ChangeColor(Enums.ColorNode.NONE, Enums.SkinNode.SKIN_0);
        }
    }

    /// <summary>
    /// Reads the colours as SaveManager writes them: row by row from the bottom, each followed by '^'.
    /// </summary>
    public void GenerateReservMap(string reserv)
    {
        string[] colors = reserv.Split('^');
        for (int y = 0; y < FieldConst.maxMapSizeY; y++)
        {
            for (int x = 0; x < FieldConst.maxMapSizeX; x++)
            {
                Node node = mapNodes[x, y];
                node.ChangeColor((Enums.ColorNode)int.Parse(colors[y * FieldConst.maxMapSizeX + x]), StaticUserData.SkinChips[0]);
                node.isBusy = node.colorNode != Enums.ColorNode.NONE;
            }
        }
    }

    /// <summary>
    /// A game starts by day with the day-night count at 0; bark beetle adds its mushrooms and breake
    /// its filled cells.
    /// </summary>
    public void PreparationModeMap(Enums.ModeGame mode)
    {
        count_hod_for_daynight_mode = 0;
        nightSprite.SetActive(false);

        if (mode == Enums.ModeGame.BARK_BEETLE)
            SpawnMashroomNodes();
        else if (mode == Enums.ModeGame.BREAKE)
            SpawnBreakeNodes();
    }

    /// <summary>
    /// 0 nothing, 1 the row of (x, y) is full, 2 its column, 3 both. A row spans the playable columns
    /// of the half that holds x.
    /// </summary>
    public int ChackLineOrRowComplete(int x, int y)
    {
        FieldLength row = GeneratorSubsidiary.GetHalfLengthX(x);
        int result = 1;
        for (int i = row.positionStart; i < row.positionEnd; i++)
            if (!mapNodes[i, y].isBusy)
                result = 0;

        for (int j = 0; j < FieldConst.maxMapSizeY; j++)
            if (!mapNodes[x, j].isBusy)
                return result;
        return result + 2;
    }

    /// <summary>
    /// Frees the full rows and columns at once and plays their explosion, shows the points gained
    /// and adds them; lines on the opponent's half of a net game score nothing here. The game-over
    /// check runs once the placed figure has been cleared.
    /// </summary>
    public void RowOrLineComplete(List<FigurePos> rows, List<FigurePos> columns)
    {
        foreach (FigurePos row in rows)
        {
            FieldLength length = GeneratorSubsidiary.GetHalfLengthX(row.x);
            for (int x = length.positionStart; x < length.positionEnd; x++)
                ExplodeNode(mapNodes[x, row.y]);
        }
        foreach (FigurePos column in columns)
            for (int y = 0; y < FieldConst.maxMapSizeY; y++)
                ExplodeNode(mapNodes[column.x, y]);

        int score = (rows.Count + columns.Count) * scoreForLine;
        FigurePos first = rows.Count > 0 ? rows[0] : columns[0];
        Vector3 position = mapNodes[first.x, first.y].transform.position;

        GameObject scoreText = Instantiate(prefabScoreText);
        scoreText.transform.position = position;
        scoreText.GetComponent<TextMesh>().text = "+" + score;
        Instantiate(prefabLineEffect).transform.position = position;

        FieldLength own = GeneratorSubsidiary.GetFieldLengthX();
        if (!Core.IsNetGame)
            Core.GetInstance().AddScore(score);
        else if (first.x >= own.positionStart && first.x < own.positionEnd)
            NetGame.myAddres.AddScore(score);

        Invoke("CheckToGameOver", 0f);
    }

    /// <summary>
    /// The game goes on (and the map is saved) while an active figure fits somewhere, or only a
    /// turned form fits and rotations are left; with no rotations left that is MissingRotations,
    /// else the game is over.
    /// </summary>
    public void CheckToGameOver()
    {
        // No active figure: the last of the set is being placed, and the new set is checked then.
        if (System.Array.TrueForAll(FigureGroups, group => !group.isActive))
            return;

        bool isFitsRotated = false;
        foreach (FigureGroup group in FigureGroups)
        {
            if (!group.isActive)
                continue;
            if (IsFigureFits(group.current))
            {
                SaveManager.GetInstance().SM_setMapReserv(Core.GetModeGame);
                return;
            }
            for (Enums.FigureForm form = group.nextRotateForm; form != Enums.FigureForm.NONE && form != group.current;
                form = mapFigures[form].nextRotateForm)
            {
                isFitsRotated |= IsFigureFits(form);
            }
        }

        if (isFitsRotated && StaticUserData.Rotation > 0)
            SaveManager.GetInstance().SM_setMapReserv(Core.GetModeGame);
        else if (isFitsRotated)
            Core.GetInstance().MissingRotations();
        else
            Core.GetInstance().GameOver();
    }

    bool IsFigureFits(Enums.FigureForm form)
    {
        FieldLength length = GeneratorSubsidiary.GetFieldLengthX();
        for (int x = length.positionStart; x < length.positionEnd; x++)
        {
            for (int y = 0; y < FieldConst.maxMapSizeY; y++)
            {
                bool isFits = true;
                foreach (FigurePos el in mapFigures[form].listFP)
                {
                    if (x + el.x >= length.positionEnd || y + el.y >= FieldConst.maxMapSizeY || mapNodes[x + el.x, y + el.y].isBusy)
                    {
                        isFits = false;
                        break;
                    }
                }
                if (isFits)
                    return true;
            }
        }
        return false;
    }

    void ExplodeNode(Node node)
    {
        node.isBusy = false;
        node.colorNode = Enums.ColorNode.NONE;
        node.GetComponent<AnimationNodeExplosion>().StartExplosionAnimation();
    }

    void LockNode(Node node)
    {
        node.isBusy = true;
        node.ChangeColor(Enums.ColorNode.GREY, Enums.SkinNode.SKIN_0);
        node.GetComponent<AnimationNodeShow>().StartShowAnimation();
    }

    bool IsExploding(Node node)
    {
        AnimationNodeExplosion explosion = node.GetComponent<AnimationNodeExplosion>();
        return explosion.timeAtCurve < explosion.lenghtAnim;
    }

    Node RandomNode(System.Predicate<Node> isFits)
    {
        List<Node> list = new List<Node>();
        foreach (Node node in mapNodes)
            if (isFits(node))
                list.Add(node);
        return list.Count == 0 ? null : list[Random.Range(0, list.Count)];
    }

    #endregion

    #region Modes

    /// <summary>
    /// TELEPORT: a random filled cell empties.
    /// </summary>
    public void HideElementInHiderMode()
    {
        Node node = RandomNode(n => n.isBusy && n.colorNode > Enums.ColorNode.GREY);
        if (node != null)
            ExplodeNode(node);
    }

    /// <summary>
    /// TELEPORT: a random free cell, not one still exploding, is locked grey, then the board is checked.
    /// </summary>
    public void SpawnLockNode()
    {
        Node node = RandomNode(n => !n.isBusy && !IsExploding(n));
        if (node != null)
            LockNode(node);
        CheckToGameOver();
    }

    /// <summary>
    /// DAYNIGHT: day turns to night or night to day, then the board is checked.
    /// </summary>
    public void ActiveDayNightMode()
    {
        nightSprite.SetActive(!nightSprite.activeSelf);
        CheckToGameOver();
    }

    void SpawnMashroomNodes()
    {
        for (int i = 0; i < countMashroomNodes; i++)
        {
            Node node = RandomNode(n => !n.isBusy);
            LockNode(node);
            listMashroomNodes.Add(node);
        }
    }

    /// <summary>
    /// BARK_BEETLE: the mushrooms still standing are removed.
    /// </summary>
    public void SpawnMashroomNodesDeactive()
    {
        foreach (Node node in listMashroomNodes)
        {
            if (node.colorNode == Enums.ColorNode.GREY)
            {
                node.isBusy = false;
                node.ChangeColor(Enums.ColorNode.NONE, Enums.SkinNode.SKIN_0);
            }
        }
        listMashroomNodes.Clear();
    }

    /// <summary>
    /// BREAKE: filled cells of random colours, none of which completes a line.
    /// </summary>
    void SpawnBreakeNodes()
    {
        List<Enums.SkinNode> skins = StaticUserData.SkinChips;
        for (int i = 0; i < countBreakeNodes; i++)
        {
            Node node = RandomNode(n => !n.isBusy);
            node.isBusy = true;
            if (ChackLineOrRowComplete(node.mapPos.x, node.mapPos.y) != 0)
            {
                node.isBusy = false;
                continue;
            }
            node.ChangeColor((Enums.ColorNode)Random.Range((int)Enums.ColorNode.GREEN, (int)Enums.ColorNode.RED + 1),
                skins[Random.Range(0, skins.Count)]);
        }
    }

    #endregion
}
