/*
 * Moves a hole across a level platform by following a mouse or touch drag, keeps it inside the
 * platform's limits and reacts to game lifecycle events. Awake registers the singleton and sets
 * the drag scale, and Start subscribes to the GameController's new-game, next-level and game-over
 * events. Each frame, checkTouch turns the pointer into a world point and adds the scaled change
 * since the last frame to the hole's local position, then clamps the hole around the platform
 * center. The gravity detector's callbacks move touched objects between layer pairs, and a level
 * change slides the hole in two chained moves with input turned off until they end.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public static PlayerController Instance;

    public Transform hole;
    public Transform right;
    public Rigidbody rigidbody;

    private const float Offset = 0.84144384f;
    private const float TouchConstant = 0.8f;
    private float _touchMultiplier = 1;
    private int _holeScale = 100;
    private static float Range = 0.5f;

    private Vector3 _lastPosition;
    private Camera _cam;
    private Vector3 _touch;
    private Vector3 _difference;
    private Level _level;
    private Transform _levelTransform;
    private Vector3 _direction;
    private bool _inputEnabled;
    private bool _gameStarted;
    private float _holeRange;

    public ObjectDetector gravityDetector;
    private Queue _objectQueue;
    private Rigidbody _holeBody;

    void Awake () {
        Instance = this;
        _objectQueue = new Queue();
        
        // Dividing by screen height ties drag speed to screen size; on a 1000-pixel-high screen
        // the factor is 0.0008.
        _touchMultiplier = TouchConstant/Screen.height;
        if (_holeScale < 1)
        {
            _holeScale = 100;
        }
    }

    private void Start()
    {
        _cam = Camera.main;

        GameController.instance.onNewGame += handleNewGame;
        GameController.instance.onNextLevel += handleNextLevel;
        GameController.instance.onGameOver += handleGameOver;

        _holeBody = hole.GetComponent<Rigidbody>();
        // A scale of 100 leaves the hole's size unchanged and 150 would enlarge it 1.5 times.
        // Awake resets any value below 1 to 100.
        hole.localScale *= _holeScale/ 100f;
    }

    void Update () {
        checkTouch();
    }

    private void handleObjectTouched(GameObject obj)
    {
        // Adding 3 moves layers 9 and 10 to 12 and 13. handleObjectUnTouched subtracts 3 only from
        // 12 and 13, so an object toggles between these pairs.
        if (obj.layer == 9 || obj.layer == 10)
        {
            obj.GetComponent<Rigidbody>().isKinematic = false;

            obj.layer += 3;

            if (GameConfig.Mode == GameMode.Bonus)
            {
                Destroy(obj.GetComponent<Rotate>());
            }
            
        }
    }

    private IEnumerator queue()
    {
        int iteration = 0;
        while (true)
        {
            if (_objectQueue.Count != 0)
            {
                iteration++;
                GameObject obj = (GameObject) _objectQueue.Dequeue();
                obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None; 
                obj.layer += 3;
                if (iteration == 10)
                {
                    
                    yield return null;
                    iteration = 0;
                    
                }
            }
            else
            {
                yield return null;
            }
            
        }
        
    }
    private void handleObjectUnTouched(GameObject obj)
    {
        if (obj.layer == 12 || obj.layer == 13)
        {
            obj.layer -= 3;
        }
    }
        

    private void handleObjectStayedTouch(GameObject obj)
    {
        Rigidbody rb = obj.GetComponent<Rigidbody>();
        
        Vector3 dir = rb.position - transform.position;
        dir.y = 0;
        rb.AddForce(dir.normalized * 10 * Time.deltaTime);


        Vector3 vel = rb.velocity;
        vel.x = 0;
        vel.z = 0;
        rb.velocity = vel + Vector3.down * .2f * Time.deltaTime;
    }
    
    private void handleNewGame(Level level)
    {
        _level = level;
        _levelTransform = _level.transform;
        calculateSizes();
        enableInput();
        Vector3 pos = hole.position;
        // Puts the hole Offset units short of the level's z position. slideToLevel uses the same
        // formula for its end point.
        pos.z = _level.transform.position.z - Offset;
        hole.position = pos;
        // The next press in the lower half of the screen starts the game.
        _gameStarted = false;
    }

    private void handleNextLevel(Level level)
    {
        _level = level;
        calculateSizes();
        slideToLevel();
    }

    private void handleGameOver()
    {
        disableInput();
    }

    private void handleNewLevel(Level level)
    {
        _level = level;
    }

    private void calculateSizes()
    {
        // This x distance from the hole to `right` is passed to the platform so that it can
        // compute its limits.
        _holeRange = (right.position - hole.position).x;
        _level.platform.calculateLimits(_holeRange);
    }

    private void checkTouch()
    {
        if (!_inputEnabled)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (!_gameStarted)
            {
                // On a 1080-pixel-high screen, only presses with y at or below 540 start the game.
                if (Input.mousePosition.y <= Screen.height * .5f)
                {
                    GameController.instance.startGame();
                    _gameStarted = true;
                }
            }
            calculateTouch();
            // Storing the press position means the first drag frame has no movement jump.
            _lastPosition = _touch;

        }
        else if(Input.GetMouseButton(0))
        {
            calculateTouch();
            _difference = _touch - _lastPosition;

            // The change is applied in local space, but checkLimits clamps in world space
            // afterwards.
            hole.localPosition += _difference *_touchMultiplier;
            _lastPosition = _touch;

            checkLimits();
        }
    }

    private void calculateTouch()
    {
        _touch = Input.mousePosition;
        _touch.z = 7.49f;
        _touch = _cam.ViewportToWorldPoint(_touch);
        // Zeroing y keeps the drag in the horizontal plane.
        _touch.y = 0;
    }

    private void checkLimits()
    {
        //checks the limits of the hole's x and z directions
        _direction = hole.position - _level.platform.center.position;

        // Each axis of the offset from the center is clamped on its own. With horizontalLimit 2,
        // an x offset of 2.5 becomes 2. The y value is left as it is.
        _direction.x = Mathf.Clamp(_direction.x, -_level.platform.horizontalLimit, _level.platform.horizontalLimit);
        _direction.z = Mathf.Clamp(_direction.z, -_level.platform.verticalLimit, _level.platform.verticalLimit);

        hole.position = _level.platform.center.position + _direction;
    }

    public void enableInput()
    {
        _inputEnabled = true;
        gravityDetector.onObjectTriggerEnter = handleObjectTouched;
        // disableInput clears only the enter callback, so exits still move objects back to their
        // original layers while input is off.
        gravityDetector.onObjectTriggerExit = handleObjectUnTouched;
        // Resampling here stops a stale _lastPosition from making the hole jump on the next drag.
        calculateTouch();
        _lastPosition = _touch;
    }

    public void disableInput()
    {
        _inputEnabled = false;

        gravityDetector.onObjectTriggerEnter = null;
    }

    private void slideToLevel()
    {
        
        disableInput();

        Move holeLocal = new Move(hole.gameObject);
        Move holeWorld = new Move(hole.gameObject);

        holeLocal.moveType = MoveType.LOCAL;
        holeLocal.obj.endLocalPosition.x = 0;
        holeLocal.animTime = 1;
        // The world move starts only when the 1-second local slide of x to 0 finishes.
        holeLocal.callback += holeWorld.start;
        holeLocal.run();

        holeWorld.resetStartValues = true;
        holeWorld.moveType = MoveType.WORLD;
        holeWorld.animTime = 1.8f;
        holeWorld.obj.endPosition.z = _level.transform.position.z - Offset;
        holeWorld.obj.endPosition.x = 0;


        // The 2.8-second delay equals the 1 s and 1.8 s animation times added together.
        Moves.instance.executeWithDelay(enableInput, 2.8f);
        
    }
}
