/*
 * Moves an arm toward one Diplomat and slaps it. Slap picks the target and starts the animation,
 * Update closes the distance each frame, and SlapMessage plays a random sound, hits the target and
 * releases it.
 */
using UnityEngine;

public class AmericanArm : MonoBehaviour
{
    private int _slapHash = Animator.StringToHash("Slap");
    private Animator _animator;

    [SerializeField]
    private Diplomat _targetDiplomat;
    public float speed = 2500f;
    public Vector3 offset;

    private AudioSource _audio;
    public AudioClip[] slapSounds;

    // Use this for initialization
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _audio = GetComponent<AudioSource>();
    }

    private void Start()
    {
    }

    private void ChangeSpeedMessage(float value)
    {
        // The animator speed is a ratio, so a value equal to the base speed plays clips at normal
        // rate.
        _animator.speed = value / LevelControl.BASE_SPEED;
    }

    public void Slap(Diplomat target)
    {
       // Only one slap runs at a time; new targets are ignored until SlapMessage clears this one.
       if(_targetDiplomat != null)
        {
            return;
        }

        _targetDiplomat = target;
        _animator.SetTrigger(_slapHash);
    }

    public void SlapMessage()
    {
        _audio.PlayOneShot (slapSounds[Random.Range (0, slapSounds.Length)]);
        _targetDiplomat.Slaped();
        _targetDiplomat = null;
    }

    // Update is called once per frame
    private void Update()
    {
        if (_targetDiplomat == null)
        {
            return;
        }
        // At 2500 and a 0.02 s frame, the arm moves at most 50 units, never past the goal.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, 
            _targetDiplomat.transform.position + offset, step);

 
    }
}
