/*
 * Maps virtual input onto a CarControl each frame and switches the vehicle between a drivable bike
 * mode and a parked, kinematic state. ActivateBikeMode and DeactivateBikeMode toggle this script,
 * a visual object and the listed car components together, so the driving scripts run only while
 * the bike is in use. Start disables the script when no GameRoot exists.
 */
using UnityEngine;

[RequireComponent(typeof(CarControl))]
public class BikeController : MonoBehaviour
{
    public GameObject showOnBike;

    private CarControl carControl;

    public MonoBehaviour[] carComponents;

    public bool steerWithButtons = false;
    public float interactionDistance = 2f;

    // Use this for initialization
	void Start ()
    {
        if (GameRoot.instance == null)
        {
            Debug.LogWarning("BikeController > can't find GameRoot, cancelling");
            enabled = false;
            return;
        }

        carControl = GetComponent<CarControl>();
    }
	
	void Update ()
    {
        // газ
        carControl.motorInput = VirtualInput.GetButton(VirtualInput.Button.Gas) ? 1f : 0f;
        carControl.brakeInput = 0f;

        // тормоз / реверс
        if (VirtualInput.GetButton(VirtualInput.Button.Break))
        {
            // тормозим при движении вперед
            if (transform.InverseTransformDirection(rigidbody.velocity).z >= 5f)
            {
                carControl.brakeInput = 1f;
            }
            // реверсим, если уже стоим
            else
            {
                carControl.motorInput = -1f;
            }
        }
        
        // первая передача, чтобы не тормозило от первого нажатия
        carControl.gearInput = 1;

        if (steerWithButtons)
        {
            float steer = VirtualInput.GetButton(VirtualInput.Button.SteerLeft) ? -1f : VirtualInput.GetButton(VirtualInput.Button.SteerRight) ? 1f : 0f;

            // Releasing the buttons returns steering to zero five times faster than pressing moves
            // it toward ±1. At 60 fps each frame closes about 8% of the gap while centring, versus
            // about 1.7% while turning.
            if (steer == 0)
            {
                carControl.steerInput = Mathf.Lerp(carControl.steerInput, steer, Time.deltaTime * 5f);
            }
            else
            {
                carControl.steerInput = Mathf.Lerp(carControl.steerInput, steer, Time.deltaTime);
            }
        }
        else
        {
            carControl.steerInput = VirtualInput.GetAxis(VirtualInput.Axis.Horizontal);
        }
	}

    public void ActivateBikeMode()
    {
        // включаем скрипт
        enabled = true;

        // включаем визуализацию
        showOnBike.SetActive(true);

        rigidbody.isKinematic = false;
        rigidbody.WakeUp();

        // включаем все скрипты, управляющие машиной
        foreach (MonoBehaviour behaviour in carComponents)
        {
            behaviour.enabled = true;
        }

        // разворачиваем мотоцикл горизонтально
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);

        transform.position = transform.position + Vector3.up;
    }

    public void DeactivateBikeMode()
    {
        // выключаем скрипт
        enabled = false;

        // выключаем визуализацию
        showOnBike.SetActive(false);

        // выключаем все скрипты, управляющие машиной
        foreach (MonoBehaviour behaviour in carComponents)
        {
            behaviour.enabled = false;
        }

        // останавливаем мотоцикл
        carControl.motorInput = 0f;
        carControl.brakeInput = 1f;
        carControl.steerInput = 0f;
        rigidbody.isKinematic = true;
        rigidbody.Sleep();
    }
}
