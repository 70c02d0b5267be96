/*
 * Moves a carrier from one named scene position to another. Start reads both positions from
 * GamingManager.AllPositions and raises them 0.5 units. It then turns the object sideways to the
 * flight line and toward the player's side, and starts a speed-based move tween and a spin tween.
 * The object destroys itself when the move completes or when the barrel reference becomes null,
 * and OnDestroy kills any tween still running. StartPosition, EndPosition and MoveSpeed must be
 * set before Start runs.
 */
using UnityEngine;
using DG.Tweening;

public class BarrelManager : MonoBehaviour 
{
    public GameObject barrel;
    public string StartPosition { get; set; }
    public string EndPosition { get; set; }
    public float MoveSpeed { get; set; }

    private Vector3 _startPosition;
    private Vector3 _endPosition;
    private Tween _moveTween;
    private Tween _rotateTween;

    // Use this for initialization
    void Start ()
    {
        Init();
        SetMoveTween();
        SetRotateTween();
    }

    private void Init()
    { 
        _startPosition = GamingManager.Instance.AllPositions[StartPosition].position + new Vector3(0,0.5f,0);
        _endPosition = GamingManager.Instance.AllPositions[EndPosition].position + new Vector3(0, 0.5f, 0);
        transform.position = _startPosition;


        Vector3 direction = _startPosition - _endPosition;
        Vector3 toward = Vector3.forward;

        // orthogonalize
        Vector3.OrthoNormalize(ref direction, ref toward);

        // direction.y should be 0
        Vector3 projected = Vector3.Project(toward, Vector3.up);
        // Taking away the vertical part leaves the horizontal side direction. It is zero only when
        // toward came out vertical.
        Vector3 projectedToward = toward - projected;

        Vector3 shootDir = _startPosition - AgentPlayer.Player.transform.position;

        if (projectedToward == Vector3.zero)
        {
            // For the zero case, the fallback picks left or right from the x sign of the
            // player-to-start vector.
            projectedToward = (shootDir.x > 0) ? Vector3.left : Vector3.right;
        }

        // When the side direction points away from the player, at less than 90 degrees from the
        // horizontal player-to-start vector, it is flipped. The final forward therefore always
        // faces back toward the player's side.
        if (Vector3.Angle(projectedToward, Vector3.ProjectOnPlane(shootDir, Vector3.up)) < 90)
        {
            transform.forward = -1 * projectedToward.normalized;
        }
        else
        {
            transform.forward = projectedToward.normalized;
        }
    }

    void SetMoveTween()
    {
        // SetSpeedBased makes MoveSpeed units per second rather than a duration. For example, 10
        // units at MoveSpeed 5 takes about 2 seconds, with OutSine changing the pace along the
        // way.
        _moveTween = transform.DOMove(_endPosition, MoveSpeed).SetSpeedBased(true).SetEase(Ease.OutSine).SetAutoKill().OnComplete(() =>
        {
            DestroyObject(gameObject);
        });
    }

    void SetRotateTween()
    {
        var angle = transform.eulerAngles;
        // Adding 360 to z, with FastBeyond360, gives one full roll about the local z axis.
        // Speed-based 360 means one turn per second, repeated for 1000 loops.
        angle.z += 360;
        _rotateTween = transform.DORotate(angle, 360, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetSpeedBased(true).SetAutoKill().SetLoops(1000);
    }


    void OnDestroy()
    {
        // Only tweens that are still active are killed; finished tweens are already gone through
        // SetAutoKill.
        if (_moveTween != null && _moveTween.IsActive())
        {
            _moveTween.Kill();
            _moveTween = null;
        }

        if (_rotateTween != null && _rotateTween.IsActive())
        {
            _rotateTween.Kill();
            _rotateTween = null;
        }

    }
    // Update is called once per frame
    void Update () 
    {
        // Unity's null check becomes false once the barrel object is destroyed or if it was never
        // assigned, and the carrier then removes itself.
        if (!barrel)
        {
            DestroyObject(gameObject);
        }
    }
}
