/*
 * Moves the player with a CharacterController along the camera's facing, and sends it back to a
 * fixed start spot whenever the Anomary object becomes active, which ExitController and
 * SuitController trigger after a click. Both parts pause while ExitController's fade runs.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private float _moveSpeed;
    int VectorX;
    int VectorY;
    [SerializeField]
    private Vector3 _moveVelocity;
    [SerializeField]
    private Transform targetTransform;

    private CharacterController _characterController;
    private Rigidbody _rb;

    [SerializeField]
    private float _horizontal;
    [SerializeField]
    private float _vertical;

    [SerializeField]
    private float _gravity;

    [SerializeField]
    private Material _material;
    [SerializeField]
    private Texture2D textures2D;

    [SerializeField]
    private GameObject Anomary;

    [SerializeField]
    private Material Button;

    [SerializeField]
    private Texture2D ButtonTex;

    private Transform _transform;

    void OnEnable()
    {
        Application.targetFrameRate = 60;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void Start()
    {

        // Puts both materials back to their start textures, since other scripts change material
        // textures during play.
        _material.SetTexture("_MainTex", textures2D);
        Button.SetTexture("_MainTex", ButtonTex);

        _transform = transform;
        _rb = GetComponent<Rigidbody>();
        _characterController = GetComponent<CharacterController>();
    }
    void FixedUpdate()
    {
        if (!ExitController._isLoading)
        {
            // Input only steers on the ground; in the air the last ground velocity is kept and
            // only its y part is replaced.
            if (_characterController.isGrounded)
            {
                _horizontal = Input.GetAxisRaw("Horizontal") * _moveSpeed;
                _vertical = Input.GetAxisRaw("Vertical") * _moveSpeed;
                _moveVelocity = _vertical * Camera.main.transform.forward + _horizontal * Camera.main.transform.right;

            }
            else
            {
                _gravity = Physics.gravity.y * Time.deltaTime;
                _moveVelocity.y = _gravity;
            }
            _characterController.SimpleMove(_moveVelocity);
        }
    }

    private void Update()
    {
        if (!ExitController._isLoading)
        {
            if (Anomary.activeSelf)
            {
                // An enabled CharacterController would overwrite a direct position change, so it
                // is off while the player is moved.
                _characterController.enabled = false;
                transform.position = new Vector3(-0.07f, -0.177f, -3.97f);
                transform.GetChild(0).rotation = Quaternion.identity;
                _characterController.enabled = true;
                // Turning Anomary off again makes the reset happen once per activation.
                Anomary.SetActive(false);
            }
        }
    }

}
