/*
 * Turns press-and-hold on UI elements into per-frame actions. Pointer down and up set `pressing`,
 * and while it is set, Update calls ButtonFun every frame. ButtonFun pans or zooms GameUIManager's
 * expanded minimap camera according to MMB, or, for G, counts held frames on the shared static
 * GameManageR.GAdder.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Buttons : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    /// <summary>
    /// Picks the one action this instance performs; each button needs its own component.
    /// </summary>
    public MiniMapButtons MMB;
    public GameUIManager S_GameUIManager;
    public bool pressing;
    public enum MiniMapButtons
    {
        up,
        down,
        left,
        right,
        zoomIn,
        zoomOut,
        G
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
        // GAdder is static, so releasing any button restarts the G hold count.
        GameManageR.GAdder = 0;
    }
    
    public void ButtonFun()
    {
        if (MMB == MiniMapButtons.G &&pressing)
        {
            // The counter stops at 100001, so holding longer never pays again.
            if(GameManageR.GAdder <= 100000)
            GameManageR.GAdder++; 
        }
        if (MMB == MiniMapButtons.up&&pressing)
        {
            // Bounds are checked before moving, so the camera can pass a limit by one frame's step
            // of 750 × deltaTime units.
            if (S_GameUIManager.MiniMapExpandCam.transform.position.z <= 2300)
                S_GameUIManager.MiniMapExpandCam.transform.Translate(Vector3.up * 750 * Time.deltaTime);
        }
        else if (MMB == MiniMapButtons.down && pressing)
        {
            if (S_GameUIManager.MiniMapExpandCam.transform.position.z >= -1000)
                S_GameUIManager.MiniMapExpandCam.transform.Translate(Vector3.down * 750 * Time.deltaTime);
        }
        else if (MMB == MiniMapButtons.left && pressing)
        {
            if (S_GameUIManager.MiniMapExpandCam.transform.position.x >= -700)
                S_GameUIManager.MiniMapExpandCam.transform.Translate(Vector3.left * 750 * Time.deltaTime);
        }
        else if (MMB == MiniMapButtons.right && pressing)
        {

            if (S_GameUIManager.MiniMapExpandCam.transform.position.x <= 7500)
                S_GameUIManager.MiniMapExpandCam.transform.Translate(Vector3.right * 750 * Time.deltaTime);
        }
        else if (MMB == MiniMapButtons.zoomIn && pressing)
        {
            // Zoom steps 15 per frame without time scaling, so the size can reach 110 (125 − 15)
            // or 390 (375 + 15).
            if (S_GameUIManager.MiniMapExpandCam.GetComponent<Camera>().orthographicSize >= 125)
                S_GameUIManager.MiniMapExpandCam.GetComponent<Camera>().orthographicSize -= 15;
        }
        else if (MMB == MiniMapButtons.zoomOut && pressing)
        {
            if (S_GameUIManager.MiniMapExpandCam.GetComponent<Camera>().orthographicSize <= 375)
                S_GameUIManager.MiniMapExpandCam.GetComponent<Camera>().orthographicSize += 15;
        }
    }
    private void Update()
    {
        print(GameManageR.GAdder+"g");
        // Only the G button adds the cash. GAdder equals 100000 for only one frame per hold, since
        // the next ButtonFun call raises it to 100001, so cash is added once until release.
        if (MMB == MiniMapButtons.G && GameManageR.GAdder == 100000)
        {
            // GetFloat returns 0 for a missing key, so the first payout stores 1000.
            PlayerPrefs.SetFloat("GameCash", PlayerPrefs.GetFloat("GameCash") + 1000f);
        }
        // The payout check runs before ButtonFun, so the frame that raises GAdder to 100000 is
        // paid on the next Update.
        if (pressing)
        {
            ButtonFun();
        }
    }
}
