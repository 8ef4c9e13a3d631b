/*
 * Stocks a shop on Start with three or four pooled counters at fixed local offsets. Items spawned
 * through GameManager are placed over the counters, marked OnSale and parented to the shop. The
 * first counter gets one of two HP item ids and the second one of two MP item ids. The remaining
 * counters get weapons drawn from the current map's reward list.
 */
using UnityEngine;

public class ShopManager : NPCBase
{
    private int random_counter;
    private int random_hp;
    private int random_mp;
    private int random_weapon;
    private int last_weapon;

    /// <summary>
    /// Local offsets of the counters, also passed on as the item offsets.
    /// </summary>
    Vector2[] pos_random;
    // Start is called before the first frame update
    void Start()
    {
        RandomCounter();
    }
    /// <summary>
    /// 随机生成柜台
    /// </summary>
    void RandomCounter()
    {
        // The integer Range excludes its upper bound, so this yields only 3 or 4.
        random_counter = Random.Range(3, 5);
        switch (random_counter)
        {
            case 3:
                pos_random = new Vector2[]
              {
                    new Vector2(0f,-0.26f),
                    new Vector2(-0.6f,-0.26f),
                    new Vector2(0.6f,-0.26f)
              };
                for (int i = 0; i < pos_random.Length; i++)
                {
                    GameObject go = ObjectPool.GetInstance().GetObj("counter");
                    go.transform.SetParent(transform);
                    go.transform.localPosition = pos_random[i];
                }
                RandomHP(pos_random[0]);
                RandomMP(pos_random[1]);
                RandomWeapon(pos_random[2]);
                break;
            case 4:
                // These offsets are not left to right: HP goes at -0.25, MP at 0.25, and the
                // weapons at 0.75 and -0.75.
                pos_random = new Vector2[]
              {
                    new Vector2(-0.25f,-0.26f),
                    new Vector2(0.25f,-0.26f),
                    new Vector2(0.75f,-0.26f),
                    new Vector2(-0.75f,-0.26f)
              };
                for (int i = 0; i < pos_random.Length; i++)
                {
                    GameObject go = ObjectPool.GetInstance().GetObj("counter");
                    go.transform.SetParent(transform);
                    go.transform.localPosition = pos_random[i];
                }
                RandomHP(pos_random[0]);
                RandomMP(pos_random[1]);
                RandomWeapon(pos_random[2]);
                RandomWeapon(pos_random[3]);
                break;
        }
    }

    /// <summary>
    /// 随机生成血瓶或回血战士
    /// </summary>
    /// <param name="hp_pos"></param>
    void RandomHP(Vector2 hp_pos)
    {
        // 0 or 1, so each of the two item ids is equally likely.
        random_hp = Random.Range(0, 2);
        if (random_hp == 0)
        {
            // World position is the offset times localScale.x plus the shop position, which lands
            // on the counter when the shop is unrotated and uniformly scaled. Example: offset
            // (0.6,-0.26), scale 2 and shop at (10,5) give (11.2,4.48).
            GameObject go = GameManager.GetInstance().ConvertTidToPrefab(new Monster(50331650,
                hp_pos * transform.localScale.x + (Vector2)transform.position),SubRoom_ID);
            go.transform.SetParent(transform);
            // The spawned prefab must carry a Consumable for this to work.
            go.GetComponent<Consumable>().state = WeaponState.OnSale;
        }
        else
        {
            GameObject go = GameManager.GetInstance().ConvertTidToPrefab(new Monster(50331649,
                hp_pos * transform.localScale.x + (Vector2)transform.position), SubRoom_ID);
            go.transform.SetParent(transform);
            go.GetComponent<Consumable>().state = WeaponState.OnSale;
        }
    }

    /// <summary>
    /// 随机生成能量瓶或狂暴战士
    /// </summary>
    /// <param name="hp_pos"></param>
    void RandomMP(Vector2 hp_pos)
    {
        random_mp = Random.Range(0, 2);
        if (random_mp == 0)
        {
            GameObject go = GameManager.GetInstance().ConvertTidToPrefab(new Monster(50331652,
                hp_pos * transform.localScale.x + (Vector2)transform.position), SubRoom_ID);
            go.transform.SetParent(transform);
            go.GetComponent<Consumable>().state = WeaponState.OnSale;
        }
        else
        {
            GameObject go = GameManager.GetInstance().ConvertTidToPrefab(new Monster(50331651,
                hp_pos * transform.localScale.x + (Vector2)transform.position), SubRoom_ID);
            go.transform.SetParent(transform);
            go.GetComponent<Consumable>().state = WeaponState.OnSale;
        }
    }

    /// <summary>
    /// 从武器奖励表随机生成武器
    /// </summary>
    /// <param name="weapon_pos"></param>
    void RandomWeapon(Vector2 weapon_pos)
    {
        // Draws until an entry passes, so the reward list must hold at least one qualifying entry
        // other than last_weapon, or this loop never ends.
        while (true)
        {
            // Range excludes Count, so any index of a non-empty list can be drawn.
            random_weapon = Random.Range(0, GameManager.current_map.reward.Count);
            // last_weapon holds the index of the last weapon placed, so the two weapons of a
            // 4-counter shop come from different entries. It starts at 0, so index 0 is also
            // skipped on the first draw.
            if (GameManager.current_map.reward[random_weapon].monster >> 24 == 4 &&
                random_weapon != last_weapon)
            {
                GameObject go = GameManager.GetInstance().ConvertTidToPrefab(new Monster(GameManager.current_map.reward[random_weapon].monster, weapon_pos * transform.localScale.x + (Vector2)transform.position), SubRoom_ID);
                // Weapons are marked through WeaponBase, where the HP and MP items use Consumable.
                go.GetComponent<WeaponBase>().state = WeaponState.OnSale;
                go.transform.SetParent(transform);
                last_weapon = random_weapon;
                break;
            }
        }
    }
}
