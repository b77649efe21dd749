/*
 * Reads player input each frame, sets the Animator's Velocity, and calls the hands' Action and the
 * character's Run on the configured keys. Update stores the raw axes and FixedUpdate turns them
 * into impulses on the Rigidbody2D. FixedUpdate also sets the animator's Side and Back flags, the
 * sprite's sorting order and the hand direction from whichever axes pushed the body.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    [SerializeField]
    private KeyCode _moveUp = KeyCode.W;
    [SerializeField]
    private KeyCode _moveBack = KeyCode.S;
    [SerializeField]
    private KeyCode _moveLeft = KeyCode.A;
    [SerializeField]
    private KeyCode _moveRight = KeyCode.D;
    [SerializeField]
    private KeyCode _action = KeyCode.Mouse0;
    #region Inspector


    [SerializeField]
    private Transform _handPosition;

    [SerializeField]
    private KeyCode _run;


    #endregion

    #region variables
    private Character _character;

    private ActorStats _stats;

    private Rigidbody2D _rigidbody;

    private Animator _animator;

    private HandsController _handController;

    private SpriteRenderer _spriteRenderer;

    private float _horizontalMove;

    private float _verticalMove;

    private int _totalVelocity;

    private bool _isSide;
    #endregion


    /// <summary>
    /// A Character must be on this object, because its Stats are read right away, and _handPosition
    /// must carry a HandsController.
    /// </summary>
    private void Start()
    {
        _character=GetComponent<Character>();
        _stats = _character.Stats;
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _handController = _handPosition.GetComponent<HandsController>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Zeroing velocity every frame stops carried momentum, so the body moves only by the
        // impulses added in FixedUpdate.
        _rigidbody.velocity = Vector3.zero;

        _horizontalMove = Input.GetAxisRaw("Horizontal");
        _verticalMove = Input.GetAxisRaw("Vertical");

        // Raw axes are -1, 0 or 1; the sum of their absolute values drives the animator's Velocity.
        _totalVelocity = (int)Mathf.Abs(_horizontalMove) + (int)Mathf.Abs(_verticalMove);

        _animator.SetFloat("Velocity", _totalVelocity);

        if (Input.GetKeyDown(_action))
        {
            _handController.Action();
        }
        if (Input.GetKeyDown(_run))
        {
            _character.Run(true);
        }

        if (Input.GetKeyUp(_run))
        {
            _character.Run(false);
        }


    }

    private void FixedUpdate()
    {
        // The 0.1 dead zone skips idle axes. For example, a horizontal axis of -1 with
        // CurrentMovementSpeed 5 gives an impulse of (-5, 0), and both transform.right and the
        // hand then point left.
        if(_horizontalMove > 0.1f || _horizontalMove <-0.1f)
        {
            var force = new Vector2(_horizontalMove*_stats.CurrentMovementSpeed, 0);
            _rigidbody.AddForce(force, ForceMode2D.Impulse);
            _isSide = true;
            _animator.SetBool("Side", _isSide);
            _animator.SetBool("Back", false);
            transform.right = force;
            _spriteRenderer.sortingOrder = 1;
            _handPosition.transform.right = force;
        }

        // Moving up shows the back animation and raises sortingOrder to 10. With both axes held,
        // both impulses apply and this branch's animator flags overwrite the side ones.
        if (_verticalMove > 0.1f)
        {
            var force = new Vector2(0, _verticalMove * _stats.CurrentMovementSpeed);
            _rigidbody.AddForce(force, ForceMode2D.Impulse);
            _isSide = false;
            _animator.SetBool("Side", _isSide);
            _animator.SetBool("Back", true);
            _spriteRenderer.sortingOrder = 10;
            _handPosition.transform.right = force;
        }

        // Moving down clears Back and restores sortingOrder 1, but unlike the horizontal branch
        // leaves transform.right unchanged.
        if (_verticalMove < -0.1f)
        {
            var force = new Vector2(0, _verticalMove * _stats.CurrentMovementSpeed);
            _rigidbody.AddForce(force, ForceMode2D.Impulse);
            _isSide = false;
            _animator.SetBool("Side", _isSide);
            _animator.SetBool("Back", false);
            _spriteRenderer.sortingOrder = 1;
            _handPosition.transform.right = force;
        }
    }
}
