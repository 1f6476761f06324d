/*
 * Menu panel for choosing a player character; each PlayerBinding pairs a player type with a camera
 * point and an animator. Show subscribes to the player-changed event and snaps the main camera to
 * the selected player's point. Later changes animate the camera there with iTween and refresh the
 * stats panel. NextPlayer and PrevPlayer only ask GameManager for a new type, and the visible
 * switch comes back through the event handler.
 */
using UnityEngine;

public class PlayerSelectMode : MenuPanel
{
    public LevelData.PlayerBinding[] players;
    public PlayerStatPanel playerStats;

    private LevelData.PlayerBinding selectedBinding;
    private GameObject controlCamera;

    public MobileSkySystem skySystem;

    public GameObject characterSelectGroup;
    public float changeSpeed = 1f;

    public override void Show()
    {
        // подписываемся на события
        if (GameRoot.instance != null)
        {
            GameRoot.Game.onPlayerChanged += HandleonPlayerChanged;
        }

        // запоминаем камеру, смещаем к отсеку с игроком
        controlCamera = Camera.main.gameObject;
        characterSelectGroup.SetActive(true);

        // Snaps without animation so the panel opens already framed on the current player. This
        // call also sets selectedBinding, which the trigger at the end of Show uses.
        ShowPlayer(GameRoot.Game.selectedPlayer, false);

        iTween.Stop(controlCamera);

        base.Show();

        // время в игре - день
        if (skySystem != null)
        {
            skySystem.AnimateTime(.5f);
        }

        selectedBinding.targetAnimator.SetTrigger("action");
    }

    public override void Hide()
    {
        iTween.Stop(controlCamera);

        base.Hide();
    }

    void HandleonPlayerChanged()
    {
        ShowPlayer(GameRoot.Game.selectedPlayer, true);
        selectedBinding.targetAnimator.SetTrigger("action");
    }

    void OnDisable()
    {
        // отписываемся от событий
        if (GameRoot.instance != null)
        {
            GameRoot.Game.onPlayerChanged -= HandleonPlayerChanged;
        }
    }

    public void ShowPlayer(PlayerData player, bool animated = true)
    {
        foreach (LevelData.PlayerBinding binding in players)
        {
            // The first binding with a matching type wins. With no match, nothing changes and
            // selectedBinding keeps its old value.
            if (binding.playerType == player.playerType)
            {
                selectedBinding = binding;

                if (animated)
                {
                    MoveCameraTo(binding.cameraPoint);
                }
                else
                {
                    controlCamera.transform.position = binding.cameraPoint.position;
                    controlCamera.transform.rotation = binding.cameraPoint.rotation;
                }

                playerStats.UpdateData(player);
                break;
            }
        }
    }
    
    void Update()
    {
        // Only the first touch is checked, and only on the frame it begins. A hit on an object
        // tagged Player replays the selected character's action animation.
        if (Input.touchCount > 0 && selectedBinding != null)
        {
            // touched a player
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                // did we hit a player?
                if (Physics.Raycast(ray, out hit) && hit.transform.tag == "Player")
                {
                    // HIT
                    selectedBinding.targetAnimator.SetTrigger("action");
                }
            }
        }
    }

    void MoveCameraTo(Transform point)
    {
        // Stops running tweens first so a new selection starts from the camera's current pose;
        // changeSpeed is passed as iTween's time value.
        iTween.Stop(controlCamera);
        iTween.MoveTo(controlCamera, point.position, changeSpeed);
        iTween.RotateTo(controlCamera, point.rotation.eulerAngles, changeSpeed);
    }

    public void NextPlayer()
    {
        // Cycles forward by numeric value and wraps past the last member to 0. For example, with
        // three player types, 2 becomes 3, which equals the count, so 0 is selected.
        int newType = (int)GameRoot.Game.selectedPlayerType;
        newType++;
        int maxTypes = System.Enum.GetValues(typeof(GameManager.PlayerType)).Length;
        GameRoot.Game.SelectPlayer(newType >= maxTypes ? 0 : (GameManager.PlayerType)newType);
    }

    public void PrevPlayer()
    {
        // Steps backward, and going below 0 wraps to the last value, count - 1.
        int newType = (int)GameRoot.Game.selectedPlayerType;
        newType--;
        int maxTypes = System.Enum.GetValues(typeof(GameManager.PlayerType)).Length;
        GameRoot.Game.SelectPlayer( newType < 0 ? (GameManager.PlayerType)(maxTypes - 1) : (GameManager.PlayerType)newType);
    }
}
