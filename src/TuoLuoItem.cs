/*
 * Drives a player disc. On Start it tags itself, broadcasts the fire event, adds a trail effect,
 * and schedules its own destruction after JUMP_MONEY_TIME. Each physics step it sways along
 * Direction and spins. On hitting another "TuoLuo" it shows sparks and a "+gold" label that rises
 * 200 units over one second, after which MainPanel is credited. Disabling it lowers InputManager's
 * fire count, clamped at zero.
 */
using FairyGUI;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class TuoLuoItem : MonoBehaviour
{
    public Vector3 Direction;

    public float Speed { get; set; }

    public int drag_level = 0;
    public string drag_name = null;
    public float down_time = 0;
    private float t_sin = 0;
    RaycastHit hit;

    public int tuoluoId = 0;//索引
    int gold;
    private void Start()
    {
       tag = "TuoLuo";
        Messenger.Broadcast(DataEvents.Event_IsFire);
        //光墙罩子
        GameObject tuowei = Instantiate(Resources.Load<GameObject>(ResPath.wofang_tuowei));
        tuowei.transform.SetParent(this.transform);
        tuowei.transform.localPosition = Vector3.zero;

        // Reward per hit is five times the configured Income, e.g. Income 4 gives 20 gold, fixed
        // once at Start.
        gold = DataManager.cfg_tuoluobase[tuoluoId].Income * 5;

        Destroy(gameObject, DataManager.JUMP_MONEY_TIME);

    }


    void OnShowAddGold()
    {
        GComponent gcom_gold = (GComponent)UIPackage.CreateObject("MainUI", "addgold");
        GRoot.inst.AddChild(gcom_gold);
        DataManager.OnVibrate();
        gcom_gold.GetChild("title").text = "+" + (gold);



        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        screenPos.y = Screen.height - screenPos.y;
        Vector2 localPos = GRoot.inst.GlobalToLocal(screenPos);
        // Placed 100 units above the disc, using the same y flip as the boss bar.
        gcom_gold.position = localPos - new Vector2(gcom_gold.actualWidth / 2, gcom_gold.height / 2 + 100f);

            GTween.To(gcom_gold.position, gcom_gold.position+new Vector3(0, -200, 0), 1).OnUpdate((tweener) =>
            {
                gcom_gold.position = tweener.value.vec2;

            }).OnComplete(() =>
            {
                // Gold is credited only when the tween finishes, so each collision adds its own
                // label and its own credit.
                MainPanel.Instace.OnGetGold(gold);
                gcom_gold.Dispose();

            });
        

    }

    void OnDisable()
    {
        InputManager.Instance.fireNumber--;
        // Keeps the count from going negative when more discs are disabled than were counted.
        if (InputManager.Instance.fireNumber <= 0)
        {
            InputManager.Instance.fireNumber = 0;
        }
    }
    void FixedUpdate()
    {
        t_sin += Time.deltaTime;
        Vector3 d = Direction.normalized * Time.deltaTime * Speed * 20 * Mathf.Sin(t_sin);
        d.y = 0;
        transform.position += d;
        transform.Rotate(new Vector3(0, Time.deltaTime * 800, 0));


    }
    void OnCollisionEnter(Collision other)
    {
        if (other.collider.name != "Cube")
        {
            // Same bounce as the boss: the heading is reflected only when the ray along it hits a
            // surface.
            if (Physics.Raycast(transform.position, Direction, out hit))
            {
                Direction = Vector3.Reflect(Direction, hit.normal);
                GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.clip_tlzj, 1f);
            }

            if (other.collider.tag == "TuoLuo")
            {
                GameObject pengzuang = Instantiate(Resources.Load<GameObject>(ResPath.pengzhuang_huohua));
                pengzuang.transform.position = other.contacts[0].point;
                Destroy(pengzuang, 1);

                OnShowAddGold();
            }
        }
    }






}
