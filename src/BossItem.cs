/*
 * Drives a boss disc. Each physics step it spins, sways along Direction at a sine-scaled speed,
 * and places a FairyGUI health bar above itself, filled from the boss blood stored in PlayerPrefs.
 * Every 10 seconds, or on the K key, its special attack restarts the Animator, plays an effect and
 * tweens its SphereCollider radius. While that tween runs, hits on other discs have a 50% chance
 * of knocking them out. Contact with other "TuoLuo" objects deducts blood through MainPanel, and
 * the boss is destroyed once the stored blood falls below zero. Disabling it clears InputManager's
 * boss reference, lowers its fire count and disposes the bar.
 */
using FairyGUI;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class BossItem : MonoBehaviour
{
    public Vector3 Direction;

    public float Speed { get; set; }

    public int drag_level = 0;
    public float down_time = 0;
    private float t_sin = 0;
    RaycastHit hit;

    GComponent gcom_bar;
    bool isFireMax = false;

    GameObject dazhao_efeect;//大招特效

    public JsonConfigs.BossBase bossbase;//配置表

    GameObject tuoluo_s;//脱螺特效
    private void Start()
    {
        // Tagged like the player discs, so their collision handlers treat the boss as a TuoLuo as
        // well.
        tag = "TuoLuo";

        GameObject tuoweiPrefab = Instantiate(Resources.Load<GameObject>(ResPath.boss_tuowei));
        tuoweiPrefab.transform.SetParent(this.transform);
        tuoweiPrefab.transform.localPosition = Vector3.zero;


        gcom_bar = UIPackage.CreateObject("MainUI", "bossbar").asProgress;
        GRoot.inst.AddChild(gcom_bar);

        // First attack 10 s after Start, then every 10 s.
        InvokeRepeating("OnBossDaZhao", 10f, 10);


        //BOSS脱螺特效
        tuoluo_s = Instantiate(Resources.Load<GameObject>(ResPath.bossPath + bossbase.TuoLuoShou));
        tuoluo_s.SetActive(false);

    }


    void SetBossShou()
    {

        if (tuoluo_s)
        {
            tuoluo_s.transform.position = transform.position;
            // The rotation adds up on every call, so the effect keeps spinning while it follows
            // the boss's position.
            tuoluo_s.transform.Rotate(new Vector3(0, -Time.deltaTime * 20f, 0));
        }
    }

   //BOSS大招
    void OnBossDaZhao()
    {

        // Unity's overloaded null check, true once this component has been destroyed.
        if (this != null)
        {
            GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.clip_boss_da, 0.3f);
            if (tuoluo_s)
            {
                tuoluo_s.SetActive(true);
                GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.clip_boss_s + bossbase.TuoLuoShou, 1f);
            }
                // The Animator is off for 0.1 s, then re-enabled and played again, which restarts
                // the animation for the attack.
                GetComponent<Animator>().enabled = false;
            GTween.DelayedCall(0.1f).OnComplete(() =>
            {
                if (this != null)
                {

                    GetComponent<Animator>().enabled = true;
                    GetComponent<Animator>().Play(0);
                    // The effect is created once as a child and replayed on later attacks.
                    if (dazhao_efeect == null)
                    {
                        dazhao_efeect = Instantiate(Resources.Load<GameObject>(ResPath.boss_da));
                        dazhao_efeect.transform.SetParent(this.transform);
                        dazhao_efeect.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        dazhao_efeect.GetComponent<ParticleSystem>().Play();
                    }

                    SphereCollider sc = GetComponent<SphereCollider>();
                    isFireMax = true;
                    // GTween.To takes start, end and duration, so the radius goes from its current
                    // value to 0.2 over 2.5 s; isFireMax marks this window.
                    GTween.To(sc.radius, 0.2f, 2.5f).OnUpdate((tweener) =>
                    {
                        if (this != null && sc)
                        {
                            sc.radius = tweener.value.x;
                            // The center's y tracks the radius so the sphere's lowest point stays
                            // at the object's origin, e.g. radius 0.2 gives center y 0.2.
                            sc.center = new Vector3(0, tweener.value.x, 0);
                        }

                    }).OnComplete(() =>
                    {
                        if (this != null && sc)
                        {
                            // Set to 0.1 when the tween ends, and the knock-out window closes with
                            // isFireMax.
                            sc.radius = 0.1f;
                            sc.center = new Vector3(0, 0.1f, 0);
                            isFireMax = false;
                            if (tuoluo_s)
                            {
                                tuoluo_s.SetActive(false);
                            }

                        }

                    });





                }

            });



        }




    }











    void UptateSetXY()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
        // WorldToScreenPoint measures y up from the bottom while FairyGUI measures down from the
        // top, so y is flipped before converting.
        screenPos.y = Screen.height - screenPos.y;
        Vector2 localPos = GRoot.inst.GlobalToLocal(screenPos);
        // Centers the bar horizontally and lifts it 150 units above the boss's screen point.
        gcom_bar.position = localPos - new Vector2(gcom_bar.actualWidth / 2, gcom_bar.height / 2 + 150f);

        //更新进度条值
        gcom_bar.asProgress.value = BarValue();
        InputManager.Instance.bossBarVec2 = gcom_bar.position;
    }

    //BOSS血量百分比
    float BarValue()
    {

        int bossLevel = PlayerPrefs.GetInt(DataEvents.Data_boss_level);
        // A percentage, e.g. 300 blood of 1200 total gives 25. It goes negative once the stored
        // blood drops below zero.
        return PlayerPrefs.GetFloat(DataEvents.Data_boss_blood) / DataManager.OnGetBossTotalBlood(bossLevel) * 100f;
    }

    void OnDisable()
    {
        if (tuoluo_s)
        {
            Destroy(tuoluo_s);
        }

        InputManager.Instance.boss_game = null;
        gcom_bar.Dispose();
        // Decremented without the zero clamp that TuoLuoItem applies.
        InputManager.Instance.fireNumber--;

    }
    void FixedUpdate()
    {
        SetBossShou();
        transform.Rotate(new Vector3(0, Time.deltaTime * 10, 0));//碟子自转

        t_sin += Time.deltaTime;
        // Sin of the elapsed time swings between −1 and 1, so the boss moves forward and back
        // along Direction about every 6.3 s; y is zeroed to keep it on the plane.
        Vector3 d = Direction.normalized * Time.deltaTime * Speed * 20 * Mathf.Sin(t_sin);
        d.y = 0;
        transform.position += d;


        // A second, much faster spin added on top of the 10°/s turn above.
        transform.Rotate(new Vector3(0, Time.deltaTime * 600, 0), Space.Self);

        UptateSetXY();

        //测试按键--BOSS大招
        if (Input.GetKeyDown(KeyCode.K))
        {
            OnBossDaZhao();
        }
    }

    void OnCollisionEnter(Collision other)
    {

        // Objects named "Cube" cause no bounce, damage or sparks.
        if (other.collider.name != "Cube")//反弹光墙
        {
            // The ray is cast from the center along the current heading; if it hits nothing,
            // Direction stays as it was even though a collision happened.
            if (Physics.Raycast(transform.position, Direction, out hit))
            {
                Direction = Vector3.Reflect(Direction, hit.normal);
                GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.clip_tlzj, 1f);
            }

            if (other.collider.tag == "TuoLuo")//撞击脱落
            {
                // Integer Random.Range excludes its upper bound, so it returns 1–100, and >50
                // passes for 50 of those 100 values.
                if (isFireMax && Random.Range(1, 101) > 50)//大招开启时抽奖脱落
                {
                    DownTuoLuo(other);
                }          
                OnUpdateBlood(other);

                //碰撞火花
                GameObject pengzuang = Instantiate(Resources.Load<GameObject>(ResPath.pengzhuang_huohua));
                pengzuang.transform.position = other.contacts[0].point;
                Destroy(pengzuang, 1);
            }

        }

    }


    /// <summary>
    /// 脱螺基础力学
    /// </summary>
    /// <param name="other"></param>
    void DownTuoLuo(Collision other)
    {
        other.gameObject.GetComponent<SphereCollider>().enabled = false;
        other.rigidbody.AddForce((-Direction.normalized + Vector3.up) * 4, ForceMode.VelocityChange);

        // Stores "level#0" under the knocked-out disc's drag_name key.
        PlayerPrefs.SetString(other.gameObject.GetComponent<TuoLuoItem>().drag_name, other.gameObject.GetComponent<TuoLuoItem>().drag_level + "#0");
        Destroy(other.gameObject, 1f);

    }


    /// <summary>
    /// 碰撞脱螺扣血
    /// </summary>
    public void OnUpdateBlood(Collision other)
    {
        int tuoluoId = other.gameObject.GetComponent<TuoLuoItem>().tuoluoId;
        MainPanel.Instace.OnUpdataBossBlood(DataManager.cfg_tuoluobase[tuoluoId].Attack);
        //击败
        if (PlayerPrefs.GetFloat(DataEvents.Data_boss_blood) < 0)
        {
            GameObject shengli = Instantiate(Resources.Load<GameObject>(ResPath.shengli));
            shengli.transform.localPosition = Vector3.zero;

            Destroy(shengli, 3);

            // Destruction after 0.26 s triggers OnDisable, which releases the bar and the
            // InputManager references.
            Destroy(gameObject, 0.26f);

        }
    }
}
