/*
 * Base behaviour for the game's scripts that keeps modal-dialog state, the global manager and the
 * pause flag in static fields, so every subclass sees the same values. openModal closes any
 * current modal, records the new one and moves it to z -400, then openModalPlane adds a ModalPlane
 * child to each non-UI camera. If SystemMenuController's instance or its modalPlane prefab is not
 * there yet, openModalPlane retries itself every half second. closeModal is always handled by the
 * SystemMenuController instance, which destroys the modal object and resets the shared flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TOEMonoBehavior : MonoBehaviour
{
    public static TOEMonoBehavior currentModal;
    public static GlobalManager GLOBAL_MANAGER;
    public static bool APPFOCUSED;
    public static bool IS_MODAL_ON = false;
    public static bool isGamePaused;

    void Start()
    {
    }

    private void Update()
    {
    }

    public virtual void closeModal()
    {
        // Subclasses other than SystemMenuController forward to the menu controller's instance, so
        // the static modal state is cleared in one place.
        if (!(this is SystemMenuController))
        {
            SystemMenuController.instance.closeModal();
        }
        else
        {
            // The gameObject check also covers a modal whose object Unity has already destroyed.
            if (currentModal != null && currentModal.gameObject != null)
            {
                GameObject.Destroy(currentModal.gameObject);
            }
            currentModal = null;
            IS_MODAL_ON = false;
        }
    }

    public virtual void openModal(GameObject modalObj)
    {
        // UnityEngine.Object's bool conversion is false for destroyed objects as well as null.
        // closeModal is virtual, so a subclass override runs here.
        if (currentModal)
        {
            closeModal();
        }
        TOEMonoBehavior modal = modalObj.GetComponent<TOEMonoBehavior>();
        // When modalObj has no TOEMonoBehavior, currentModal is left as closeModal set it, but the
        // plane is still opened below.
        if (modal)
        {
            currentModal = modal;
            modalObj.transform.localPosition = new Vector3(modalObj.transform.localPosition.x, modalObj.transform.localPosition.y, -400);
        }

        openModalPlane();
    }

    public bool isModalOpen()
    {
        return IS_MODAL_ON;
    }

    public void openModalPlane()
    {
        if (SystemMenuController.instance == null || SystemMenuController.instance.modalPlane == null)
        {
            // IS_MODAL_ON stays false until one of these retries finds the controller and its
            // prefab.
            Invoke("openModalPlane", 0.5f);
        }
        else
        {
            IS_MODAL_ON = true;

            foreach (Camera cam in Camera.allCameras)
            {
                // UI cameras and cameras that already have a "ModalPlane" child are skipped, so
                // repeated calls do not stack planes.
                if (cam != null && cam.gameObject.GetComponent<UICamera>() == null && cam.transform.FindChild("ModalPlane") == null)
                {
                    float camNear = cam.nearClipPlane;

                    GameObject modal = NGUITools.AddChild(cam.gameObject, SystemMenuController.instance.modalPlane);
                    modal.name = "ModalPlane";
                    Transform modalTrans = modal.transform;
                    Transform camTrans = cam.transform;
                    modal.AddComponent<ModalPlane>();
                    modalTrans.localScale = new Vector3(50, 50, 50);
                    modalTrans.LookAt(camTrans);
                    modalTrans.Rotate(new Vector3(1, 0, 0), -90);
                    // The plane is offset camNear + 0.01 along its negated up axis. For example, a
                    // nearClipPlane of 0.3 places it 0.31 units from the camera.
                    modalTrans.position = camTrans.position - (modalTrans.up * (camNear + 0.01f));
                }
            }
        }
    }

    public GlobalManager getGM()
    {
        return GLOBAL_MANAGER;
    }

    public PlayerInfo getPlayerData()
    {
        // Returns null until GLOBAL_MANAGER has been assigned.
        if (GLOBAL_MANAGER == null)
            return null;
        return GLOBAL_MANAGER.playerData;
    }

    public GameDataManager getGameData()
    {
        if (GLOBAL_MANAGER == null)
            return null;
        return GLOBAL_MANAGER.gameDataManager;
    }

    public Camera FindCamera(string name)
    {
        List<Camera> cameras = new List<Camera>(Camera.allCameras);
        // Returns the first camera in Camera.allCameras order whose GameObject name matches, or
        // null.
        return cameras.Find(delegate(Camera obj) { return obj.gameObject.name == name; });
    }

    public Camera FindCamera<T>() where T : MonoBehaviour
    {
        List<Camera> cameras = new List<Camera>(Camera.allCameras);
        return cameras.Find(delegate(Camera obj) 
                {
                    return obj.GetComponent<T>() != null;
                });
    }

    /// <summary>
    /// Counts only unpaused frames. While isGamePaused is set it yields every frame without adding
    /// time, so a 1-second wait lasts about 60 unpaused frames at 60 fps.
    /// </summary>
    protected IEnumerator WaitTime(float waitTime)
    {
        float time = 0;
        while (time < waitTime)
        {
            while (isGamePaused)
            {
                yield return 0;
            }
            yield return 0;
            time += Time.deltaTime;
        }
    }
}
