/*
 * One draggable figure slot. InitFigure reads a shape from Generator.mapFigures and lays out
 * pooled element transforms at small scale. Update runs three motions: sliding to initPosition, a
 * quarter-turn rotation that ends by laying out the next form, and dragging, where a downward
 * raycast snaps elements onto free board cells. Releasing while snapped starts ScaleFigureAndHide,
 * which marks the cells busy, fills them, passes complete rows and columns to Generator and clears
 * the slot. ClearFigure counts down the shared candidate counter, but figures set up by
 * InitNetFigure skip that count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FigureGroup : MonoBehaviour
{

    [HideInInspector]
    public Transform tr;
    public Enums.SkinNode currentSkinNode;
    public Enums.FigureForm current;
    public Vector3 hidePosition;
    public Vector3 initPosition;
    /// <summary>
    /// Pool of inactive element transforms; InstanceFigureElement takes from it and
    /// DestroyFigureElement returns to it.
    /// </summary>
    public List<Transform> listBufferElements = new List<Transform>();
    /// <summary>
    /// These two lists and listPosFigureElements are index-aligned: entry i is one element, its
    /// resting local position and its cell offset from the start cell.
    /// </summary>
    public List<Transform> listInWorks = new List<Transform>();
    public List<Vector3> listInitPosInWorks = new List<Vector3>();
    /// <summary>
    /// Filled by FigureInitSet, with at most one entry per row in this list and one per column in
    /// the next.
    /// </summary>
    public List<FigurePos> listCompleteRows = new List<FigurePos>();
    public List<FigurePos> listCompleteColumns = new List<FigurePos>();
    public List<FigurePos> listPosFigureElements = new List<FigurePos>();
    public Enums.ColorNode currentColorNode = Enums.ColorNode.GREY;
    public Enums.FigureForm nextRotateForm;
    public FigureVariantStruct currentFigureStruct;
    private BoxCollider2D coll2D;
    private bool isMouseDown = false;
    private bool isMagnite = false;
    private bool isInitFigureMove = false;
    private Node start_element_magnite;
    public bool isActive = false;
    private bool isRotateFigure = false;
    private Quaternion finish_rotate;
    private Vector3 lastUpFigurePos = Vector3.zero;
    public bool isFigureMouseMove = false;
    /// <summary>
    /// Only InitNetFigure sets it, and nothing in this class resets it.
    /// </summary>
    private bool netFigure = false;
    private FieldLength sizeFieldByX;
    private Enums.FigureForm form_tmp;

    public Node MagniteNode
    {
        get { return start_element_magnite; }
    }

    // Use this for initialization
    void Awake()
    {
        tr = transform;
        coll2D = GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //move figure init position
        if (isInitFigureMove)
        {
            // Moving a fixed fraction each frame approaches the target without reaching it, so the
            // figure snaps once within 0.01 units.
            tr.position = Vector3.Lerp(tr.position, initPosition, Time.deltaTime * 10.0f);
            if (Vector3.Distance(tr.position, initPosition) < 0.01f)
            {
                tr.position = initPosition;
                isInitFigureMove = false;
            }
        }

        if (isRotateFigure)
        {
            // While turning, each element's fake sprite fades in and its real renderer fades out.
            // At the end the rotation snaps back to identity and InitFigureForRotate lays out the
            // rotated form upright in its place.
            tr.rotation = Quaternion.Lerp(tr.rotation, finish_rotate, 0.2f);

            foreach(Transform el in listInWorks)
            {
                Node _Node = el.GetComponent<Node>();
                _Node.sp_fishka_fake.color = new Color(1f, 1f, 1f, _Node.sp_fishka_fake.color.a + Time.deltaTime * 10f);
                _Node.rend.color = new Color(1f, 1f, 1f, _Node.rend.color.a - Time.deltaTime * 2f);
            }
            if (Quaternion.Angle(tr.rotation, finish_rotate) < 0.1f)
            {
                tr.rotation = Quaternion.identity;
                isRotateFigure = false;
                InitFigureForRotate();
            }
        }

        //if figure is select with mouse
        if (isMouseDown && Input.GetMouseButton(0))
        {
            isFigureMouseMove = true;

            // z is zeroed to keep the figure on the 2D plane; the one-unit upward offset keeps the
            // figure above the pointer.
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            mp.z = 0;
            if (!isMagnite)
                tr.position = mp + new Vector3(0f, 1f, 0f);
                
            //magnite init
            RaycastHit2D hit = Physics2D.Raycast(mp + new Vector3(0f, 1f, 0f), -Vector2.up, 0.5f, (1 << 8));

            if (hit.collider != null)
            {
                Node _New_start_el = hit.collider.GetComponent<Node>();
                // Walls and cells where the figure does not fit undo any snap. Snapping moves only
                // the elements; tr stays where it was.
                if (!hit.collider.CompareTag("Walls") && isFigureMagnite(_New_start_el))
                {
                    FigureMagnite(_New_start_el);
                    start_element_magnite = _New_start_el;
                }
                else
                {
                    isMagnite = false;
                    start_element_magnite = null;
                    tr.position = mp + new Vector3(0f, 1f, 0f);

                    for (int i = 0; i < listInWorks.Count; i++)
                    {
                        listInWorks[i].localPosition = listInitPosInWorks[i];
                    }
                }

            }
        }
        else if (isMouseDown)
        {
            isMouseDown = false;
            if (isMagnite)
            {
                coll2D.enabled = false;
                StartCoroutine(ScaleFigureAndHide());

                if (!Core.IsNetGame)
                {
                    Core.GetInstance().AddScore(listPosFigureElements.Count);
                }
                else
                {
                    NetGame.myAddres.AddScore(listPosFigureElements.Count);
                    NetGame.myAddres.PutOnField(start_element_magnite.mapPos.x, start_element_magnite.mapPos.y);
                }
            }
            else
            {
                // A drop off the grid returns the figure to its slot and shrinks it back to resting
                // size.
                tr.position = lastUpFigurePos;
                ReBuild(0.3f, 0.6f);
                isFigureMouseMove = false;

                if (Core.IsNetGame)
                    NetGame.myAddres.FreedFigur();

            }
        }
    }

    void InvokSpawnLockNode()
    {
        Generator.GetInstance().SpawnLockNode();
    }

    IEnumerator SmoothMinus()
    {
        while (true)
        {
            // Shrinks the orthographic size by 5 units per second and stops exactly at 4.
            Camera.main.orthographicSize -= Time.deltaTime * 5f;
            if (Camera.main.orthographicSize <= 4f)
            {
                Camera.main.orthographicSize = 4f;
                break;
            }
            yield return null;
        }
    }

    IEnumerator SmoothPlus()
    {
        while (true)
        {
            // Grows the orthographic size by 10 units per second and stops exactly at 5.
            Camera.main.orthographicSize += Time.deltaTime * 10f;
            if (Camera.main.orthographicSize >= 5f)
            {
                Camera.main.orthographicSize = 5f;
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Every cell must lie in x from positionStart to positionEnd - 1 and y from 0 to 9, and be
    /// free. The bounds are tested before mapNodes is indexed. Example: positionEnd 10, start x 8,
    /// offset x 2 gives 10 &gt; 9, so the result is false.
    /// </summary>
    bool isFigureMagnite(Node _start_el)
    {
        int startX = _start_el.mapPos.x;
        int startY = _start_el.mapPos.y;

        foreach (FigurePos el in listPosFigureElements)
        {
            if (startX + el.x > sizeFieldByX.positionEnd - 1 || startX + el.x < sizeFieldByX.positionStart ||
                startY + el.y < 0 || startY + el.y > 9)
            {
                return false;
            }
            if (Generator.GetInstance().mapNodes[startX + el.x, startY + el.y].isBusy)
            {
                return false;
            }
        }

        return true;
    }



    /// <summary>
    /// Indexes mapNodes without bounds checks, so callers must pass a start cell where the figure
    /// fits; the net calls below do no check of their own.
    /// </summary>
    void FigureMagnite(Node _start_el)
    {
        int startX = _start_el.mapPos.x;
        int startY = _start_el.mapPos.y;

        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            listInWorks[i].position = Generator.GetInstance().mapNodes[startX + listPosFigureElements[i].x,
                startY + listPosFigureElements[i].y].transform.position;
        }

        isMagnite = true;
    }

    /// <summary>
    /// Commits each cell and asks Generator about its line: 1 records a row, 2 a column, 3 both,
    /// any other value nothing. Entries are skipped when they repeat a row's y or a column's x, so
    /// two cells on full row y=4 give one entry.
    /// </summary>
    void FigureInitSet(Node _start_el)
    {
        if (_start_el == null)
            return;

        int startX = _start_el.mapPos.x;
        int startY = _start_el.mapPos.y;
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            int stX = startX + listPosFigureElements[i].x;
            int stY = startY + listPosFigureElements[i].y;

            Generator.GetInstance().mapNodes[stX, stY].isBusy = true;
            Generator.GetInstance().mapNodes[stX, stY].ChangeColor(currentColorNode, currentSkinNode);

            int resCase = Generator.GetInstance().ChackLineOrRowComplete(stX, stY);

            if (resCase == 1)
            { if (!IsFigurePosContainceY(listCompleteRows, new FigurePos(stX, stY))) listCompleteRows.Add(new FigurePos(stX, stY)); }
            else if (resCase == 2)
            { if (!IsFigurePosContainceX(listCompleteColumns, new FigurePos(stX, stY))) listCompleteColumns.Add(new FigurePos(stX, stY)); }
            else if (resCase == 3)
            {
                if (!IsFigurePosContainceY(listCompleteRows, new FigurePos(stX, stY))) listCompleteRows.Add(new FigurePos(stX, stY));
                if (!IsFigurePosContainceX(listCompleteColumns, new FigurePos(stX, stY))) listCompleteColumns.Add(new FigurePos(stX, stY));
            }
        }

        isMagnite = true;
    }

    IEnumerator ScaleFigureAndHide()
    {
        isActive = false;
        isFigureMouseMove = false;
        // Cells are marked busy before the 0.3 s wait, so they count as taken while the put
        // animation plays.
        int startX = start_element_magnite.mapPos.x;
        int startY = start_element_magnite.mapPos.y;
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            int stX = startX + listPosFigureElements[i].x;
            int stY = startY + listPosFigureElements[i].y;
            Generator.GetInstance().mapNodes[stX, stY].isBusy = true;
        }

        SoundController.myAddress.Play("FigurePut");

        for (int i = 0; i < listInWorks.Count; i++)
        {
            listInWorks[i].GetComponent<AnimationFigurePut>().StartPutInAnimation();
            listInWorks[i].GetComponent<SpriteRenderer>().sortingOrder = 2;
        }

        yield return new WaitForSeconds(0.3f);

        FigureInitSet(start_element_magnite);
        if (listCompleteRows.Count != 0 || listCompleteColumns.Count != 0)
        {
            Generator.GetInstance().RowOrLineComplete(listCompleteRows, listCompleteColumns);
            ClearFigure();
        }
        else
        {
            // Clearing comes before the game-over check, so when this was the last candidate,
            // ClearFigure has already generated new figures.
            ClearFigure();
            // заблокировать рандомную клетку
            // Fifty-fifty chance, as Random.Range with ints excludes the upper bound of 2.
            bool _rndSpawnStopNode = Random.Range(0, 2) > 0;
            // In teleport mode half the placements without a completed line hide an element and
            // lock a cell instead of checking for game over.
            if (Core.GetModeGame == Enums.ModeGame.TELEPORT && _rndSpawnStopNode)
            {
                Generator.GetInstance().HideElementInHiderMode();
                InvokSpawnLockNode();
            }
            else if (Core.GetModeGame == Enums.ModeGame.DAYNIGHT)
            {
                // Counts placements without a completed line. At 19 the next one makes 20, which
                // resets the count to 0 and starts the day-night switch instead of a game-over
                // check.
                Generator.GetInstance().count_hod_for_daynight_mode++;
                if (Generator.GetInstance().count_hod_for_daynight_mode >= 20)
                {
                    Generator.GetInstance().count_hod_for_daynight_mode = 0;
                    Generator.GetInstance().ActiveDayNightMode();
                }
                else
                    Generator.GetInstance().CheckToGameOver();
            }
            else
                Generator.GetInstance().CheckToGameOver();
        }
        

        if (Core.IsNetGame)
        {
            // Only this player's own placement restarts the turn timer; remote figures do not.
            if (!netFigure)
                NetGame.myAddres.ResetTravelTime();
        }

    }

    void OnMouseDown()
    {
        // Ignored unless the figure is idle, a game panel is open and no window is showing.
        if (!IsCheck() || !Core.IsGame || UICore.myAddres.IsWindowOpen)
            return;

        isInitFigureMove = false;
        isMouseDown = true;
        // The slot, not where a figure still sliding in was caught.
        lastUpFigurePos = initPosition;
        // The dragged layout: spacing 0.52, scale 0.7 and sorting order 4.
        ReBuild(0.52f, 0.7f);


        if (Core.IsNetGame)
            NetGame.myAddres.GrabbedFigur(this);
    }

    public void InitFigure(Enums.FigureForm _form)
    {
        FigureVariantStruct activeElem = Generator.GetInstance().mapFigures[_form];

        current = _form;
        currentFigureStruct = activeElem;
        // A copy, so the Clear calls on this list never empty the shape shared in
        // Generator.mapFigures.
        listPosFigureElements = new List<FigurePos>(activeElem.listFP);
		coll2D.enabled = true;
        coll2D.size = activeElem.scaleColl2D;
        nextRotateForm = activeElem.nextRotateForm;
        Build();
        isInitFigureMove = true;
        isActive = true;
        // Read here for the x bounds that isFigureMagnite checks.
        sizeFieldByX = GeneratorSubsidiary.GetFieldLengthX();
    }

    void InitFigureForRotate()
    {
        // Reuses the current element transforms instead of the pool, so the new form must have at
        // least as many cells as listInWorks. The alphas are reset to undo the rotation fade.
        FigureVariantStruct activeElem = Generator.GetInstance().mapFigures[form_tmp];

        current = form_tmp;
        currentFigureStruct = activeElem;
        listPosFigureElements = new List<FigurePos>(activeElem.listFP);
		coll2D.enabled = true;
        coll2D.size = activeElem.scaleColl2D;
        nextRotateForm = activeElem.nextRotateForm;
        isInitFigureMove = true;
        isActive = true;

        listInitPosInWorks.Clear();
        for (int i = 0; i < listInWorks.Count; i++)
        {
            Transform element = listInWorks[i];
            element.localPosition = new Vector3(listPosFigureElements[i].x * 0.3f + activeElem.position2D.x,
           listPosFigureElements[i].y * 0.3f + activeElem.position2D.y, 0f);

            Node _Node = element.GetComponent<Node>();
            _Node.sp_fishka_fake.color = new Color(1f, 1f, 1f, 0f);
            _Node.rend.color = new Color(1f, 1f, 1f, 1f);
            listInitPosInWorks.Add(element.localPosition);
        }

        Generator.GetInstance().FinishRotateFigureAnim();
    }

    void Build()
    {
        listInitPosInWorks.Clear();
        foreach (FigurePos el in listPosFigureElements)
        {
            Transform element = InstanceFigureElement();
            // Each cell offset is spaced 0.3 units and shifted by the shape's position2D: offset
            // (1,2) with position2D (-0.3,0) gives (0, 0.6).
            element.localPosition = new Vector3(el.x * 0.3f + currentFigureStruct.position2D.x,
                el.y * 0.3f + currentFigureStruct.position2D.y, 0f);
            element.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            Node _Node = element.GetComponent<Node>();
            _Node.ChangeColorSmall(currentSkinNode, currentColorNode);
            _Node.rend.sortingOrder = 2;
            listInWorks.Add(element);
            listInitPosInWorks.Add(element.localPosition);
        }
    }
    //Перестроение фигуры при нажатии и при отпускании на соответствующие позиции
    void ReBuild(float coeff_pos, float coeff_scale)
    {
        listInitPosInWorks.Clear();
        int layer = 2;
        Vector2 offset = currentFigureStruct.position2D;
        // Exact float comparison works because callers pass the literal 0.7f only for the dragged
        // state, which keeps the first element under the pointer; at rest the figure is centred as
        // Build does.
        if (coeff_scale == 0.7f)
        {
            layer = 4;
            offset = Vector2.zero;
        }
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            SpriteRenderer _SpriteRender = listInWorks[i].GetComponent<SpriteRenderer>();
            _SpriteRender.sprite = GraphicsResources.GetInstance().GetSpriteByColor(currentSkinNode, currentColorNode);
            _SpriteRender.sortingOrder = layer;
            listInWorks[i].localPosition = new Vector3(listPosFigureElements[i].x * coeff_pos + offset.x,
                listPosFigureElements[i].y * coeff_pos + offset.y, 0f);

            listInWorks[i].localScale = new Vector3(coeff_scale, coeff_scale, coeff_scale);

            listInitPosInWorks.Add(listInWorks[i].localPosition);
        }
    }

    Transform InstanceFigureElement()
    {
        Transform el = null;
        // Takes from the front of the pool.
        if (listBufferElements.Count > 0)
        {
            el = listBufferElements[0];
            listBufferElements.RemoveAt(0);
        }
        el.gameObject.SetActive(true);

        return el;
    }
    void DestroyFigureElement(Transform _el)
    {
        _el.gameObject.SetActive(false);
        listBufferElements.Add(_el);
    }

    public void ClearForm(bool _isHidePos = false)
    {
        // Unlike ClearFigure, this leaves the form, the candidate counter and the saved figure
        // reserve as they are, and moves to hidePosition only when asked.
        ClearListInWorks();

        isMouseDown = false;
        isMagnite = false;
        start_element_magnite = null;
        listInWorks.Clear();
        listPosFigureElements.Clear();
        listCompleteRows.Clear();
        listCompleteColumns.Clear();
        if (_isHidePos)
            tr.position = hidePosition;
    }

    //Очистка фигуры
    public void ClearFigure()
    {
        ClearListInWorks();

        isMouseDown = false;
        isMagnite = false;
        start_element_magnite = null;
        nextRotateForm = Enums.FigureForm.NONE;
        current = Enums.FigureForm.NONE;
        lastUpFigurePos = Vector3.zero;
        tr.position = hidePosition;
        listInWorks.Clear();
        listPosFigureElements.Clear();
        listCompleteRows.Clear();
        listCompleteColumns.Clear();

        // Remote figures stop here, so they never change the local candidate count or reserve.
        if (netFigure)
            return;

        Generator.GetInstance().count_figure_candidate--;
        SaveManager.GetInstance().SM_setFigureReserv(Core.GetModeGame, false);
        // When the last of the candidates is cleared, a new set is generated.
        if (Generator.GetInstance().count_figure_candidate == 0)
        {
            Generator.GetInstance().GenerateFigureInGame();
        }

    }

    public bool IsCheck()
    {
        // Idle means not snapped, not held, not being dragged and not turning; OnMouseDown uses it
        // to refuse a grab.
        if (!isMagnite && !isMouseDown && !isFigureMouseMove && !isRotateFigure)
            return true;
        return false;
    }

    void ClearListInWorks()
    {
        foreach (Transform element in listInWorks)
        {
            // Each element is pooled back at the resting scale of 0.6.
            element.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            DestroyFigureElement(element);
        }
    }

    public void RotateAnim()
    {
        // NONE marks a form with no rotation.
        if (nextRotateForm != Enums.FigureForm.NONE)
        {
            RotateAnim(nextRotateForm);
        }
    }

    public void RotateAnim(Enums.FigureForm _form)
    {
        form_tmp = _form;
        // The rotation is identity between turns, so from rest the target works out to Euler(0, 0,
        // -90). form_tmp is applied by InitFigureForRotate when the turn ends.
        finish_rotate = Quaternion.Euler(new Vector3(tr.rotation.x, tr.rotation.y, tr.rotation.z + -90));
        isRotateFigure = true;
    }

    /// <summary>
    /// Matches on x, so one entry per column.
    /// </summary>
    bool IsFigurePosContainceX(List<FigurePos> _list, FigurePos _el)
    {
        foreach (FigurePos el in _list)
        {
            if (el.x == _el.x)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Matches on y, so one entry per row.
    /// </summary>
    bool IsFigurePosContainceY(List<FigurePos> _list, FigurePos _el)
    {
        foreach (FigurePos el in _list)
        {
            if (el.y == _el.y)
                return true;
        }
        return false;
    }

    public void InitNetFigure(int figur, int color, int skin)
    {
        // The ints are cast straight to enums; netFigure is set after InitFigure, which it does
        // not read.
        currentColorNode = (Enums.ColorNode)color;
        currentSkinNode = (Enums.SkinNode)skin;
        InitFigure((Enums.FigureForm)figur);
        netFigure = true;
    }

    public void NetMagnite(int pX, int pY)
    {
        Node _start_el_magnite = Generator.GetInstance().mapNodes[pX, pY];
        FigureMagnite(_start_el_magnite);
    }

    /// <summary>
    /// Returns the elements to their unsnapped layout but leaves isMagnite as it is.
    /// </summary>
    public void NetNotMagnite()
    {
        for (int i = 0; i < listInWorks.Count; i++)
        {
            listInWorks[i].localPosition = listInitPosInWorks[i];
        }
    }

    public void NetFreed()
    {
        ClearFigure();
    }

    public void NetPutOnField(int pX, int pY)
    {
        // Uses the same placement coroutine as a local drop, but this figure skips the turn-timer
        // reset.
        start_element_magnite = Generator.GetInstance().mapNodes[pX, pY];
        FigureMagnite(start_element_magnite);
        StartCoroutine(ScaleFigureAndHide());
    }
}
