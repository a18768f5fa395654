/*
 * Handles pointer input on the play field and spawns TuoLuoItem objects. A press records a ground
 * point; a release over the boss or "Cube" launches one of the dragged level along the drag.
 * Launches stop once fireNumber reaches DataManager.FIRE_NUMBER. OnAutoFire spawns the same object
 * from given values, and OnBossTuoLuo creates the boss on Start from the saved boss level.
 * game_Time accumulates here and MainBoxUI reads and resets it; only the first instance sets
 * Instance.
 */
using System;
using System.Linq;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;
    private Vector3 startPosition;
    private Ray ray;
    private RaycastHit hit;
    private float down_time;
    private Vector3 down_pos;

    /// <summary>
    /// Used both in a resource path and in int.Parse, so it must hold an integer.
    /// </summary>
    public string drag_level;
    public string drag_name;
    public GameObject boss_game;
    /// <summary>
    /// Incremented on every launch attempt.
    /// </summary>
    public int fireNumber;
    public float game_Time;
    public Vector2 bossBarVec2;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    private void Start()
    {
        OnBossTuoLuo();
    }

    private void Update()
    {
        game_Time += Time.deltaTime;
        // Rebuilt every frame from the mouse position.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                startPosition = hit.point;
                // y is zeroed so the drag vector lies on the ground plane.
                startPosition.y = 0;
            }
            DataManager.OnUpdateOfflineTime();
        }
        else if (Input.GetMouseButtonUp(0) && MainPanel.Instace.isCheckFire() && fireNumber < DataManager.FIRE_NUMBER)
        {
            // A release counts only when it hits something while MainPanel.isDragHave is set, and
            // the main panel's isCheckFire allows firing.
            if (Physics.Raycast(ray, out hit) && MainPanel.isDragHave)
            {
                if (hit.transform.name.Contains("boss") || hit.transform.name == "Cube")
                {
                    Debug.Log("fireNumber ==" + hit.transform.name);
                    // Counted before the distance check, so a too-short drag still uses a launch.
                    fireNumber++;
                    Vector3 pos = hit.point;
                    pos.y = 0;
                    // Press at (0,0,2) and release at (0,0,0) give (0,0,2); the direction
                    // -movement becomes (0,0,-1), so the object moves the way the pointer was
                    // dragged.
                    Vector3 movement = startPosition - pos;
                    movement.y = 0;
                    // Drags of 0.15 units or less spawn nothing but still clear isDragHave below.
                    if (Vector3.Distance(movement, Vector3.zero) > 0.15f)
                    {
                        GameObject TuopLuoObj = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.tuoluoPath + drag_level));
                        TuopLuoObj.transform.localPosition = hit.point;
                        TuopLuoObj.GetComponent<TuoLuoItem>().Speed = 0.1f;
                        TuopLuoObj.GetComponent<TuoLuoItem>().Direction = -movement.normalized;
                        // The id is the level plus 1000, so level "3" gives 1003.
                        TuopLuoObj.GetComponent<TuoLuoItem>().tuoluoId = int.Parse(drag_level)+1000;
                        TuopLuoObj.GetComponent<TuoLuoItem>().drag_name = drag_name;
                        TuopLuoObj.GetComponent<TuoLuoItem>().drag_level = int.Parse(drag_level);
                    }
                    MainPanel.isDragHave = false;

                }
            }
        }
    }
    /// <summary>
    /// Unlike the drag path, movement is used as given, not negated, and drag_name is overwritten.
    /// </summary>
    public void OnAutoFire(Vector3 pos, Vector3 movement, string level, string dragName)
    {
        if (fireNumber < DataManager.FIRE_NUMBER)
        {

            drag_name = dragName;
            pos.y = 0;
            fireNumber++;
            GameObject TuopLuoObj = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.tuoluoPath + level));
            TuopLuoObj.transform.localPosition = pos;
            TuopLuoObj.GetComponent<TuoLuoItem>().Speed = 0.1f;
            TuopLuoObj.GetComponent<TuoLuoItem>().Direction = movement.normalized;
            TuopLuoObj.GetComponent<TuoLuoItem>().tuoluoId = int.Parse(level) + 1000;
            TuopLuoObj.GetComponent<TuoLuoItem>().drag_name = drag_name;
            TuopLuoObj.GetComponent<TuoLuoItem>().drag_level = int.Parse(level);
        }
    }

    public void OnBossTuoLuo()
    {
        if (boss_game == null)
        {
            //累积boss 的关卡
            int boss_level = PlayerPrefs.GetInt(DataEvents.Data_boss_level);
            // Saved levels up to 1000 index boss data directly; higher ones pick a random id from
            // 200 to 799. Total blood still uses boss_level.
            int boss_id = boss_level <= 1000 ? boss_level : UnityEngine.Random.Range(200, 800);
            string path = DataManager.cfg_bossdata[boss_id].Name;
            //设置boss 的总血量
            PlayerPrefs.SetFloat(DataEvents.Data_boss_blood, DataManager.OnGetBossTotalBlood(boss_level));
            boss_game = GameObject.Instantiate(Resources.Load<GameObject>(ResPath.bossPath + path));
            boss_game.transform.localPosition = Vector3.zero;
            // Direction is later -movement.normalized, so the boss heads toward the random point:
            // (3,0,4) gives movement (-3,0,-4) and direction (0.6,0,0.8).
            Vector3 movement = Vector3.zero - new Vector3(UnityEngine.Random.Range(-10f, 10f), 0, UnityEngine.Random.Range(-10f, 10f));
            // The last character of the name is parsed, so a name ending in "5" gives 5 and must
            // end in a digit.
            boss_game.AddComponent<BossItem>().drag_level = int.Parse(path.Substring(path.Length - 1));
            boss_game.GetComponent<BossItem>().bossbase = DataManager.cfg_bossdata[boss_id];
            boss_game.AddComponent<Rigidbody>();
            // Frozen on X and Z, the boss can only turn about Y.
            boss_game.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            boss_game.AddComponent<SphereCollider>();
            boss_game.GetComponent<SphereCollider>().radius = 0.1f;
            boss_game.GetComponent<SphereCollider>().center = new Vector3(0, 0.1f, 0);
            // The boss rests for 2.5 s; the checks skip a boss destroyed meanwhile, but the blood
            // update always runs.
            FairyGUI.GTween.DelayedCall(2.5f).OnComplete(() =>
            {
                if (boss_game)
                {
                   boss_game.GetComponent<BossItem>().Speed = 0.1f;
                }
                    if (boss_game)
                        boss_game.GetComponent<BossItem>().Direction = -movement.normalized;

                    //血量更新
                    MainPanel.Instace.OnUpdataBossBlood(0);

                });
        }
    }
}
