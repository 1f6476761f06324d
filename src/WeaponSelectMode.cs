/*
 * Menu panel for picking a weapon. Show subscribes to weapon changes, moves the main camera to
 * cameraTransform with iTween, animates the sky to 0.5, then selects Pistol1 and fills the stats
 * panel. Each later weapon change is forwarded to the displayed player model through SwitchWeapon.
 * Hide stops the camera tween, and OnDisable removes the event handler.
 */
using UnityEngine;

public class WeaponSelectMode : MenuPanel
{
    public GameManager.WeaponType[] weapons;
    public VeteranController playerObject;

    public Transform cameraTransform;
    public PlayerStatPanel playerStats;

    private GameObject controlCamera;

    public MobileSkySystem skySystem;

    public GameObject weaponSelectGroup;
    public float cameraSpeed = 2f;

    public override void Show()
    {
        // подписываемся на события
        if (GameRoot.instance != null)
        {
            GameRoot.Game.onWeaponChanged += HandleonWeaponChanged;
        }

        // запоминаем камеру, смещаем к отсеку с игроком
        controlCamera = Camera.main.gameObject;
        weaponSelectGroup.SetActive(true);

        MoveCameraTo(cameraTransform);

        base.Show();

        // время в игре - день
        if (skySystem != null)
        {
            skySystem.AnimateTime(.5f);
        }

        // выбираем первое оружие
        GameRoot.Game.SelectWeapon(GameManager.WeaponType.Pistol1);
        playerStats.UpdateData( GameRoot.Game.selectedPlayer );
    }

    void HandleonWeaponChanged()
    {
        SwitchWeapon(GameRoot.Game.selectedWeaponType);
    }

    public override void Hide()
    {
        iTween.Stop(controlCamera);

        base.Hide();
    }

    void OnDisable()
    {
        // отписываемся от событий
        if (GameRoot.instance != null)
        {
            GameRoot.Game.onWeaponChanged -= HandleonWeaponChanged;
        }
    }

    public void SwitchWeapon(GameManager.WeaponType weaponType)
    {
        playerObject.SwitchWeapon(weaponType);
    }

    void Update()
    {
    }

    void MoveCameraTo(Transform point)
    {
        iTween.Stop(controlCamera);
        iTween.MoveTo(controlCamera, point.position, cameraSpeed);
        iTween.RotateTo(controlCamera, point.rotation.eulerAngles, cameraSpeed);
    }
}
