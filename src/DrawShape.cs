/*
 * Turns pointer presses and drags over a drawing board into UI shapes, chosen by DrawModID. Update
 * watches the mouse each frame: a press over the board records the start point and creates a
 * shape, movement while IsDrawing moves its end point through ChangeEndOfDraw, and release ends
 * the drawing. Lines and free-draw strokes are UILineRenderer objects, circles UICircle, and the
 * other shapes sized Image objects. Colour and opacity, plus line width for lines and circles, are
 * read from the picker and size handlers when each shape starts. Listed shapes are removed by
 * undo, clear and erase, never while a shape is being drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;

public class DrawShape : MonoBehaviour
{
    private Camera cam;

    /// <summary>
    /// start and end are world-space points with z set to 0; the _Local pair hold the raw
    /// screen-pixel pointer positions, which the line points and shape rectangles are built from.
    /// </summary>
    private Vector3 start = new Vector3(0, 0, 0);
    private Vector3 start_Local = new Vector3(0, 0, 0);
    private Vector3 end = new Vector3(50, 50, 0);
    private Vector3 end_Local = new Vector3(50, 50, 0);

    public GameObject DrawBoard;

    public MouseOverDetector _MouseOverDetector;


    public List<GameObject> AllShapesList;
    public PickerHandler _PickerHandler;
    private Color CurActiveColor;

    private UILineRenderer Currnt_lineRenderer_pointer;
    private UICircle Currnt_Circle_pointer;
    private Image Currnt_Shape_pointer_image;
    private RectTransform Currnt_Shape_pointer_RectTransorm;
    /// <summary>
    /// Incremented before each new shape and used in its name and sibling index; starting at -1
    /// makes the first shape number 0.
    /// </summary>
    private int CurrentShapeSorting;
    private float duration = 50f;
    GameObject NewShape;
    GameObject FreeDrawNewParentShape = null;


    public int outLineThikns = 3;
    public float AlphaDegree = 10f;

    /// <summary>
    /// These sizes feed cluculateMaskPorp, which derives the offset and scale that SetShape_XY and
    /// UpdateShapeWidthHight use for mode 12.
    /// </summary>
    private float MaskOutterSize= 2000;
    private float MaskInnerSize = 50;
    private float MaskInnerOutOriginalDistance;
    private float MaskInnerOutOriginalPercentage;
    private bool IsDrawing;

    public int DrawModID;
    public ToggleGroup ShapesToggleGroup;

    public SizeHandeler _SizeHandeler; // Controls the width of the shapes
    public SizeHandeler _AlphaHandeler; // Controls oppicity of the shapes

    public Sprite[] ShapesSprite;
    private string[] ShapesNames;

    private float TemporaryShapeWidth;
    private float TemporaryShapeHight;

    private bool CanDelete;

    public bool EnhancedFreeDraw = true;
    public freedrawEnables _freedrawEnables;

    // Start is called before the first frame update
    void Start()
    {
        /*DrawModel : 
         * 0: Free Draw, 1:line, 2: Rect, 3: Square, 4: Circle, 5: Oval, 6: Triangle 7: Pentagon,
         * 8: Hexagon 9: Star, 10: Heart, 11: Diamond, 12: Mask, 13: Erase, 14:Arrow,15:Crescent*/

        CanDelete = false;

        // Indexed by DrawModID, so the 16 entries must stay in the order of the mode list above;
        // the name becomes the prefix of each new GameObject's name.
        ShapesNames = new string[16];
        ShapesNames[0]  = "FreeDraw";
        ShapesNames[1]  = "Line";
        ShapesNames[2]  = "Rectangle";
        ShapesNames[3]  = "Square";
        ShapesNames[4]  = "Circle";
        ShapesNames[5]  = "Oval";
        ShapesNames[6]  = "Triangel";
        ShapesNames[7]  = "Pentagon";
        ShapesNames[8]  = "Hexagon";
        ShapesNames[9]  = "Star";
        ShapesNames[10] = "Heart";
        ShapesNames[11] = "Diamond";
        ShapesNames[12] = "Mask";
        ShapesNames[13] = "Erase";
        ShapesNames[14] = "Arrow";
        ShapesNames[15] = "Crescent";

        cam = Camera.main;
        CurrentShapeSorting = -1;
        IsDrawing = false;
        cluculateMaskPorp();
    }


    private void cluculateMaskPorp()
    {
       // With the defaults the distance is 1000 - 25 = 975 and the percentage is 2000 / 50 = 40.
       MaskInnerOutOriginalDistance = ((MaskOutterSize / 2) - (MaskInnerSize / 2));
       MaskInnerOutOriginalPercentage = (MaskOutterSize / MaskInnerSize);
    }

    /// <summary>
    /// Mode 13 is erase: TryToDeleteShape deletes only in that mode, and StartNew_Drawing_Shape
    /// draws nothing in it.
    /// </summary>
    public void SetActiveDrawMod(int id)
    {
        DrawModID = id;
        if (DrawModID == 13)
        {
            CanDelete = true;
        }
        else
        {
            CanDelete = false;

        }
        Debug.Log("Change current draw mod: "+ id);
    }
 
    // Update is called once per frame
    void Update()
    {
        
        // Runs every frame, so the free-draw plane is shown exactly while mode 0 is selected with
        // EnhancedFreeDraw set.
        if (DrawModID == 0 && EnhancedFreeDraw)
        {
            _freedrawEnables.EnableFreeDraw();
        }
        else
        {
            _freedrawEnables.DisapleFreeDraw();
        }
        if (Input.GetMouseButtonDown(0) && !IsDrawing && _MouseOverDetector.isOver )
        {

            // Counted on every accepted press, even when the delayed start later draws nothing.
            CurrentShapeSorting = CurrentShapeSorting + 1;
            if (DrawModID != 0)
            {

                // Shapes other than free draw start after a short delay; see
                // WaiteBeforStartDrwaing.
                StartCoroutine(WaiteBeforStartDrwaing());

            }
            else
            {
                // Free draw gets one parent object per stroke; the segments created while moving
                // become its children.
                SetOnClickPoint();
                CreateNewFreeDrawParentShape( ShapesNames[DrawModID]);
                StartNew_Drawing_Shape(); //We want it draw directly when clicked

            }
            Debug.Log("Pressed left click.");
        }

        // Only frames with horizontal mouse movement update the drawing, since only the Mouse X
        // axis is read.
        if ( (Input.GetAxis("Mouse X") != 0) && (IsDrawing) )
        {


            ChangeEndOfDraw();
            if (DrawModID == 0)
            {
                // Moves the start to the current point and opens a new zero-length segment, so a
                // stroke is a chain of two-point lines, each ending where the next begins.
                SetOnClickPoint();
                StartNew_Drawing_Shape(); //for free draw
            }
            Debug.Log("Mouse moved");
        }
        if (Input.GetMouseButtonUp(0) && IsDrawing)
        {
            // Clearing IsDrawing first lets the final ChangeEndOfDraw fix the end point, and
            // deleting works again afterwards.
            IsDrawing = false;
            ChangeEndOfDraw();
        }
    }
    void UpdateColor()
    {
        _PickerHandler.UpdateCurrentColor();
        UpdateAlphaDegree();
        CurActiveColor = _PickerHandler.CurrentActiveColor;
        CurActiveColor.a= AlphaDegree;
        Debug.Log("CurActiveColor R: " + CurActiveColor.r + " AlphaDegree: " + AlphaDegree);
    }

    void UpdateOutLineThikns()
    {
       
        _SizeHandeler.UpdateValue();
        outLineThikns = _SizeHandeler.CurrentSize;
        Debug.Log("outLineThikns: " + outLineThikns);
    }

    void UpdateAlphaDegree()
    {

        _AlphaHandeler.UpdateValue();
        // CurrentSize runs 0 to 10, so alpha falls in 0 to 1; a scrollbar at 0.55 gives size 5 and
        // alpha 0.5.
        AlphaDegree = (float)_AlphaHandeler.CurrentSize / 10;
    }

    void SetOnClickPoint()
    {
        // A touch, when present, is used in place of the mouse position.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            start = new Vector3(cam.ScreenToWorldPoint(touch.position).x, cam.ScreenToWorldPoint(touch.position).y, 0);
            start_Local = touch.position;
            Debug.Log("Click.x: " + start.x + " _ Click.y:" + start.y);
        }
        else
        {
            start = new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y, 0);
            start_Local = Input.mousePosition;
            Debug.Log("Click.x: " + start.x + " _ Click.y:" + start.y );
        }
    }
    void SetOnRealeasPoint()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            end = new Vector3 (cam.ScreenToWorldPoint(touch.position).x, cam.ScreenToWorldPoint(touch.position).y, 0);
            end_Local = touch.position;
            Debug.Log("MouseRelease.x: " + end.x + " _ MouseRelease.y:" + end.y);
        }
        else
        {
            end = new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y, 0);
            end_Local = Input.mousePosition;
            Debug.Log("MouseRelease.x: " + end.x + " _ MouseRelease.y:" + end.y);
        }
    }
  
    IEnumerator WaiteBeforStartDrwaing()
    {
        SetOnClickPoint();// Need to be here, not with StartNew_Drawing_Shape()
        // The click point was taken before this wait, so the shape starts where the press happened
        // rather than where the pointer is 0.1 s later.
        yield return new WaitForSeconds(0.1f);
        StartNew_Drawing_Shape();
        // A release during the wait came before drawing began, so the drawing ends here as
        // Update would end it.
        if (!Input.GetMouseButton(0) && IsDrawing)
        {
            IsDrawing = false;
            ChangeEndOfDraw();
        }
    }

    void StartNew_Drawing_Shape()
    {

        // Checked again here, so in the delayed path a pointer that left the board during the
        // wait, or erase mode, creates nothing and leaves IsDrawing false.
        if (!DrawBoard.GetComponent<MouseOverDetector>().isOver || DrawModID == 13)
        {
            return;
        }
        IsDrawing = true;
        // Sets end to the current point, giving new lines zero length and new shapes zero size
        // until the pointer moves.
        SetOnRealeasPoint();
        UpdateColor();
        createNewShape(ShapesNames[DrawModID]);

        if (DrawModID == 1 || DrawModID == 0)
        {
            NewShape.AddComponent<UILineRenderer>();
            Currnt_lineRenderer_pointer = NewShape.GetComponent<UILineRenderer>();
            ChangeEndOfDraw();
            Currnt_lineRenderer_pointer.color = CurActiveColor;
            UpdateOutLineThikns();
            Currnt_lineRenderer_pointer.LineThickness = outLineThikns;
            NewShape.transform.SetSiblingIndex(-CurrentShapeSorting);
            Currnt_lineRenderer_pointer.transform.SetSiblingIndex(-CurrentShapeSorting);

        }
        else if (DrawModID == 2 || DrawModID == 3 || DrawModID >4)
        {
            // Rectangles, squares and the sprite shapes, the mask (12) included, become Image
            // objects; modes above 4 take the sprite at the same index in ShapesSprite, while 2
            // and 3 stay solid rectangles.
            NewShape.transform.position = new Vector3(0, 0, 0);
            NewShape.transform.localPosition = new Vector3(0, 0, 0);
            NewShape.AddComponent<Image>();
            Currnt_Shape_pointer_image = NewShape.GetComponent<Image>();
            if (DrawModID > 4)
            {
                Currnt_Shape_pointer_image.sprite = ShapesSprite[DrawModID];
            }

            Currnt_Shape_pointer_RectTransorm = NewShape.GetComponent<RectTransform>();
            // A top-left anchor and pivot make position the top-left corner; since width and
            // height are absolute values, a drag up or left still grows the image right and down
            // from the press point.
            Currnt_Shape_pointer_RectTransorm.anchorMin = new Vector2(0, 1);
            Currnt_Shape_pointer_RectTransorm.anchorMax = new Vector2(0, 1);
            Currnt_Shape_pointer_RectTransorm.pivot = new Vector2(0, 1);
            

            SetShape_XY();
            Currnt_Shape_pointer_image.color = CurActiveColor;
        }
        else if (DrawModID == 4)
        {
            // Circles get no explicit anchors; ChangeEndOfDraw sizes and places them like the
            // other shapes.
            NewShape.AddComponent<UICircle>();
            Currnt_Circle_pointer = NewShape.GetComponent<UICircle>();
            Currnt_Shape_pointer_RectTransorm = NewShape.GetComponent<RectTransform>();
            ChangeEndOfDraw();
            Currnt_Circle_pointer.color = CurActiveColor;
            UpdateOutLineThikns();
            NewShape.transform.SetSiblingIndex(-CurrentShapeSorting);
            Currnt_Circle_pointer.transform.SetSiblingIndex(-CurrentShapeSorting);

        }


        if (DrawModID != 0)
        {
            // Only whole shapes are listed and made clickable here; free-draw segments rely on
            // their parent, which CreateNewFreeDrawParentShape already listed.
            AllShapesList.Add(NewShape);
            Button Curr_Button = NewShape.AddComponent<Button>(); 
            // The button lets a click on the shape delete it through TryToDeleteShape, which acts
            // only in erase mode.
            Curr_Button.onClick.AddListener(() => TryToDeleteShape(Curr_Button.gameObject));
            Debug.Log("Done Adding");
        }
        else
        {
            Debug.Log("Done Adding");
        }
    }

    public void Line_ClearPoints()
    {
        Currnt_lineRenderer_pointer.Points = new Vector2[0];
    }

    void SetShape_XY()
    {
        if (DrawModID == 12)
        {
            // With the defaults, a 100-pixel drag makes the width 4000, so OutterScale is 2 and X
            // = start.x - 975 * 2 = start.x - 1950; MaskInnerSize scaled by 2 is 100, the drag
            // width, and it begins 1950 from the left edge, at the press point.
            float OutterScale = (TemporaryShapeWidth / MaskOutterSize);
            float OutterScaleY = (TemporaryShapeHight / MaskOutterSize);

            Debug.Log("$$$$$$$$$$$$ " + TemporaryShapeWidth + " -  " + OutterScale  + " - " + TemporaryShapeHight + " - " + OutterScaleY   );
            float X = ((start_Local.x) - (MaskInnerOutOriginalDistance *OutterScale));
            // Y is added rather than subtracted because screen y grows upward and the pivot is the
            // top edge.
            float Y = ((start_Local.y) + (MaskInnerOutOriginalDistance * OutterScaleY));

            Currnt_Shape_pointer_RectTransorm.position = new Vector3(X, Y);
        }
        else
        {

        Currnt_Shape_pointer_RectTransorm.position = start_Local;
        }

    }
    
    void UpdateShapeWidthHight()
    {

        TemporaryShapeWidth = Mathf.Abs((int)(end_Local.x - start_Local.x));
        // The Screen.height terms cancel, leaving |end.y - start.y|; the int cast truncates to
        // whole pixels, so 120.7 - 20.2 gives 100.
        TemporaryShapeHight = Mathf.Abs((int)(Screen.height - start_Local.y - (Screen.height - end_Local.y)));
        if (DrawModID == 3)
        {
            // A square takes its side from the horizontal drag alone.
            TemporaryShapeHight = TemporaryShapeWidth;
        } else if (DrawModID == 12)
        {
            TemporaryShapeWidth = MaskInnerOutOriginalPercentage * TemporaryShapeWidth;
            TemporaryShapeHight = MaskInnerOutOriginalPercentage * TemporaryShapeHight;
            // The scaled size falls under 2000 when either side of the drag is under 50 pixels;
            // such a mask stays fully transparent until it is large enough.
            if ((TemporaryShapeWidth < MaskOutterSize) || (TemporaryShapeHight < MaskOutterSize))
            {
                Currnt_Shape_pointer_image.color = new Color(0, 0, 0,0);
            }
            else
            {
                Currnt_Shape_pointer_image.color = CurActiveColor;
            }
        }
        
        Currnt_Shape_pointer_RectTransorm.sizeDelta = new Vector2(TemporaryShapeWidth, TemporaryShapeHight);
    }

    void ChangeEndOfDraw()
    {
        SetOnRealeasPoint();
        if (DrawModID == 1 || DrawModID == 0)
        {
            // Any exception from clearing is ignored, since the points are replaced on the next
            // line anyway.
            try { Line_ClearPoints(); }
            catch(Exception)
            { }
            Currnt_lineRenderer_pointer.Points = new Vector2[2];
            Currnt_lineRenderer_pointer.Points[0] = start_Local;
            Currnt_lineRenderer_pointer.Points[1] = end_Local;
          
        }
        else if (DrawModID > 1)
        {
            // Size is computed before position because the mask offset in SetShape_XY uses the new
            // width and height.
            UpdateShapeWidthHight();
            SetShape_XY();
        }
    }

    void CreateNewFreeDrawParentShape(string name)
    {
        FreeDrawNewParentShape = new GameObject(name + " @ " + CurrentShapeSorting);
        FreeDrawNewParentShape.transform.parent = DrawBoard.transform;
        FreeDrawNewParentShape.transform.position = start;
        AllShapesList.Add(FreeDrawNewParentShape);
        FreeDrawNewParentShape.AddComponent<CanvasRenderer>();
        // The transparent Image and the Button let the stroke be erased as one object through
        // TryToDeleteShape; destroying the parent takes its segment children with it.
        FreeDrawNewParentShape.AddComponent<Image>();
        FreeDrawNewParentShape.GetComponent<Image>().color = new Color (0,0,0,0);
        Button Curr_Button = FreeDrawNewParentShape.AddComponent<Button>();
        Curr_Button.onClick.AddListener(() => TryToDeleteShape(Curr_Button.gameObject));
    }

    void createNewShape(string name)
    {

        NewShape = new GameObject(name + " @ " + CurrentShapeSorting);
        NewShape.AddComponent<CanvasRenderer>();
        // Free-draw segments go under the current stroke parent; everything else goes straight
        // onto the board.
        if (DrawModID == 0)
        {
            NewShape.transform.parent = FreeDrawNewParentShape.transform;
        }
        else
        {
            NewShape.transform.parent = DrawBoard.transform;
        }
        NewShape.transform.position = start;
       
    }

    #region Delete Shapes

    public void DeleteLastShape()
    {
        if (AllShapesList.Count > 0)
        {
            // Undo removes the most recently listed object, a whole shape or a whole free-draw
            // stroke.
            DeleteShape(AllShapesList.Last());
        }

    }

    public void DeleteAllShapes()
    {
        // Deletes newest first through DeleteShape, which deletes nothing while drawing.
        while (AllShapesList.Count > 0 && !IsDrawing)
        {
            DeleteShape(AllShapesList.Last());
        }

    }
    /// <summary>
    /// Used by the shapes
    /// </summary>
    /// <param name="GO_Shape"></param>
    public void TryToDeleteShape(GameObject GO_Shape)
    {
        if (!IsDrawing && DrawModID == 13) //Dont delete while Drawind
        {
            Debug.Log("XXXXXXXXXXXXXXXXXXX Delete from TryToDeleteShape and IsDrawing: "+ IsDrawing+ " DrawModID= "+DrawModID);
            DeleteShape(GO_Shape);
        }
    }
    /// <summary>
    /// Used for the delete all button and the undo button
    /// </summary>
    /// <param name="GO_Shape"></param>
    public void DeleteShape(GameObject GO_Shape)
    {
        // Ignored while drawing, so a click, undo or clear in the middle of a drag changes
        // nothing.
        if(!IsDrawing)
        {
            Debug.Log("XXXXXXXXXXXXXXXXXXX Delete from DeleteShape and IsDrawing: " + IsDrawing+ " DrawModID= " + DrawModID);
            AllShapesList.Remove(GO_Shape);
            Destroy(GO_Shape);
        }
    }


    #endregion
}
