/*
 * Moves the player one grid cell at a time using a small state machine. Update dispatches on
 * STATE, and every assignment through the setter raises a first-frame flag that the state's
 * handler reads once through FIRST to start animations or timers. In IDLE, direction input bumps
 * the target cell and switches to WALKING, which slides the transform to that cell, returns to
 * IDLE and fires onGridMoveEnd. Other code drives FALLING, SALUTE, WAIT and IDLE through the Force
 * methods and places the player with SetGrid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.Events;

public class PlayerController : MonoBehaviour
{

    const float groundCheckDistance = 0.01f;

    [SerializeField] PlayerAnimator m_PlayerAnimator;

    /// <summary>
    /// 変化のあるステートの先頭はtrue
    /// </summary>
    [SerializeField] bool m_bFirst = false;

    /// <summary>
    /// Invoked when a step ends, after the position has snapped and the state is already IDLE, so
    /// listeners see the settled cell.
    /// </summary>
    public UnityEvent onGridMoveEnd = null;

    private float m_fTimeInIdle = 0;

    private float m_fFallingTime = 0.0f;
    private float m_fFallingStartY = 0.0f;

    public enum E_STATE
    {
        INVALID = -1,

        WAIT,
        IDLE,
        WALKING,

        FALLING,

        SALUTE,

        NUM,
    }

    public float moveSpeed = 3;

    public bool m_bInput = true;


    [SerializeField] E_STATE m_eState = E_STATE.INVALID;
    public E_STATE STATE
    {
        get { return m_eState; }
        // Any assignment, even of the same value, rearms the first-frame flag. ForceState skips
        // same-state assignments, so a repeated Force call does not restart that state's setup.
        private set
        {
            m_eState = value;
            m_bFirst = true;
        }
    }

    public IntVector2 m_vecPreviousGridPosition =
        new IntVector2();
    public IntVector2 m_vecTargetGridPosition =
        new IntVector2();

    /// <summary>
    /// モデルの向き
    /// </summary>
    public enum E_MODEL_DIRECTION
    {
        UP,
        LEFT,
        DOWN,
        RIGHT,
        NUM,
    }
    private E_MODEL_DIRECTION m_eCurrentMD = E_MODEL_DIRECTION.NUM;
    /// <summary>
    /// Y rotations are indexed by E_MODEL_DIRECTION. NUM has no entry, so Start sets DOWN before
    /// any rotation is applied.
    /// </summary>
    private float[] m_arfModelDirectionYAngles =
        new float[(int)E_MODEL_DIRECTION.NUM] { 0, 270, 180, 90 };

    private bool FIRST
    {
        get
        {
            // Reading FIRST returns the flag and clears it, so only the first read after a state
            // change sees true.
            bool bFirst = m_bFirst;
            m_bFirst = false;
            return bFirst;
        }
    }

    // Use this for initialization
    void Start()
    {
        m_vecPreviousGridPosition.Set(m_vecTargetGridPosition);
        ForceModelDirection(E_MODEL_DIRECTION.DOWN);

        STATE = E_STATE.WAIT;
    }

    // Update is called once per frame
    void Update()
    {
        switch (STATE)
        {
            case E_STATE.WAIT:
                UpdateWait();
                break;
            case E_STATE.IDLE:
                UpdateIdle();
                break;
            case E_STATE.WALKING:
                UpdateWalking();
                break;

            //特殊ステート
            case E_STATE.FALLING:
                UpdateFalling();
                break;
            case E_STATE.SALUTE:
                UpdateSalute();
                break;

            default:
                Debug.LogError(STATE + "は無効");
                break;
        }
    }

    private void UpdateModelDirection()
    {
        transform.localRotation = Quaternion.Euler(0, m_arfModelDirectionYAngles[(int)m_eCurrentMD], 0);
    }

    public void ForceModelDirection(E_MODEL_DIRECTION eMD)
    {
        m_eCurrentMD = eMD;
        UpdateModelDirection();
    }

    public E_MODEL_DIRECTION GetDirection()
    {
        return m_eCurrentMD;
    }

    private void UpdateIdle()
    {
        if (FIRST)
        {
            m_fTimeInIdle = 0;
        }
        else
        {
            m_fTimeInIdle += Time.deltaTime;
        }

        bool bInputL = false;
        bool bInputR = false;
        bool bInputU = false;
        bool bInputD = false;

        if (m_bInput)
        {
            // With continuous input on, a held button keeps producing steps, because each arrival
            // back in IDLE still sees it down. Otherwise only the frame on which a button is
            // pressed counts.
            if (SingletonMono<SaveDataManager>.instance.USER.CONTINUOUS_INPUT_ON)
            {
                bInputL = CrossPlatformInputManager.GetButton("Left");
                bInputR = CrossPlatformInputManager.GetButton("Right");
                bInputU = CrossPlatformInputManager.GetButton("Up");
                bInputD = CrossPlatformInputManager.GetButton("Down");
            }
            else
            {
                bInputL = CrossPlatformInputManager.GetButtonDown("Left");
                bInputR = CrossPlatformInputManager.GetButtonDown("Right");
                bInputU = CrossPlatformInputManager.GetButtonDown("Up");
                bInputD = CrossPlatformInputManager.GetButtonDown("Down");
            }
        }

        if (bInputR || bInputL || bInputU || bInputD)
        {
            //現在地点を移動開始位置に反映
            m_vecPreviousGridPosition.Set(m_vecTargetGridPosition);
        }

        // Only one direction is taken per step, with priority right, left, up, down, so holding
        // right and up moves right.
        if (bInputR)
        {
            m_vecTargetGridPosition.x++;
            m_eCurrentMD = E_MODEL_DIRECTION.RIGHT;
        }
        else if (bInputL)
        {
            m_vecTargetGridPosition.x--;
            m_eCurrentMD = E_MODEL_DIRECTION.LEFT;
        }
        else if (bInputU)
        {
            m_vecTargetGridPosition.y++;
            m_eCurrentMD = E_MODEL_DIRECTION.UP;
        }
        else if (bInputD)
        {
            m_vecTargetGridPosition.y--;
            m_eCurrentMD = E_MODEL_DIRECTION.DOWN;
        }

        if (bInputR ||
            bInputL||
            bInputU ||
            bInputD)
        {
            UpdateModelDirection();

            STATE = E_STATE.WALKING;

        }
        else if (m_fTimeInIdle > 0.1f)
        {
            // The timer counts from entry into IDLE, so the idle animation is requested only after
            // 0.1 s without input. A step taken sooner goes from WALK to WALK with no idle request
            // in between.
            m_PlayerAnimator.SetMain(PlayerAnimator.E_MAIN.IDLE);
        }
    }

    private void UpdateWalking()
    {
        if (FIRST)
        {
            m_PlayerAnimator.SetMain(PlayerAnimator.E_MAIN.WALK);
        }

        // The target keeps the current height, so walking moves only across the grid plane and
        // leaves Y to the fall.
        Vector3 vecTarget = Stage.GridToPosition(
            m_vecTargetGridPosition,
            this.transform.position.y);

        Vector3 vecTargetDirection = vecTarget - this.transform.position;

        // Within 0.01 the player snaps onto the cell. Below 0.1 the step is proportional to
        // distance: 0.05 away with moveSpeed 3 at 60 fps moves 0.05 × 15 / 60 = 0.0125. Farther
        // away it moves a fixed moveSpeed × deltaTime, which is 0.05 per frame at the same rate.
        if (vecTargetDirection.magnitude < groundCheckDistance)
        {
            this.transform.position = vecTarget;
            STATE = E_STATE.IDLE;

            onGridMoveEnd?.Invoke();
        }
        else if (vecTargetDirection.magnitude < 0.1f)
        {
            // 急に動く
            this.transform.position += vecTargetDirection * 5 * moveSpeed
                * Time.deltaTime;
        }
        else
        {
            this.transform.position += vecTargetDirection.normalized * moveSpeed
                * Time.deltaTime;
        }
    }

    private void UpdateFalling()
    {
        if (FIRST)
        {
            m_PlayerAnimator.SetMain(PlayerAnimator.E_MAIN.IDLE);

            m_fFallingTime = 0.0f;
            // The start height and timer are captured on the first frame, so the coroutine works
            // out each height from the start rather than adding up steps.
            m_fFallingStartY = this.transform.position.y;

            //コルーチン開始
            StartCoroutine("FallingAnime");
        }
    }

    IEnumerator FallingAnime()
    {
        //少しだけ待ってから落ちる
        yield return new WaitForSeconds(0.2f);

        while (true)
        {
            yield return 0;
            //落下
            m_fFallingTime += Time.deltaTime;
            // After the 0.2 s pause the height drops with the square of elapsed time: 4.9 below
            // the start after 1 s, and 19.6 below after 2 s.
            float fY = -4.9f * m_fFallingTime * m_fFallingTime + m_fFallingStartY;
            EX_Transform.SetPositionY(this.transform, fY);
        }
    }

    private void UpdateSalute()
    {
        if (FIRST)
        {
            m_eCurrentMD = E_MODEL_DIRECTION.DOWN;
            UpdateModelDirection();

            m_PlayerAnimator.PlaySalute();
        }
    }

    private void UpdateWait()
    {
        if (FIRST)
        {
            m_PlayerAnimator.SetMain(PlayerAnimator.E_MAIN.IDLE);
        }
    }

    public void SetGrid(IntVector2 grid)
    {
        // SetGrid teleports. Both cells are set equal, so no walk is pending, and the transform
        // moves straight to the cell at its current height without a state change.
        m_vecTargetGridPosition.x = grid.x;
        m_vecTargetGridPosition.y = grid.y;
        m_vecPreviousGridPosition.Set(m_vecTargetGridPosition);

        Vector3 vecTarget = Stage.GridToPosition(
            m_vecTargetGridPosition,
            this.transform.position.y);

        this.transform.position = vecTarget;
    }

    private void ForceState(E_STATE eState)
    {
        if (STATE != eState)
        {
            STATE = eState;
        }
    }

    public void ForceFall()
    {
        ForceState(E_STATE.FALLING);
    }

    public void ForceSalute()
    {
        ForceState(E_STATE.SALUTE);
    }

    public void ForceWait()
    {
        ForceState(E_STATE.WAIT);
    }

    public void ForceIdle()
    {
        ForceState(E_STATE.IDLE);
    }
}
