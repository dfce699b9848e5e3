using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] Objectman;                                                  //Массив объектов для спавна

    private float lastSpawnTime;
    private int indexSpawn;
    public bool Enabled = true;
    
    private float timeSpawn = 2.0f;                                                 //Каждые 2 секунды объекты спавняться
    private int enemyCount = 5;                                                     //Ожидаемое кол-во игровых объектов  которые мы хотим иметь на сцене
    private float _radius = 500.0f;                                                 //Область спавна
    private float _height = 300.0f;
    private Vector3 _center = new Vector3(0, 100, 0);                               //Где находится центр нашего спавна

    public  string  Tag = "Enemy";
    public  string  Type = "Enemy";

private void OnEnable()
{
    // Range's int upper bound is exclusive. Objectman needs at least one prefab.
    indexSpawn = Random.Range(0, Objectman.Length);
    lastSpawnTime = Time.time;
    Spawn();
}

void Update()
{
    if (!Enabled)
        return;

    if (Time.time > lastSpawnTime + timeSpawn)
    {
        Spawn();
    }
}

private void Spawn()
{
    if (!Enabled)
        return;

    var objects = GameObjectsTagger.FindGameObjects(Tag);                                //Выцепляем все объекты-кандидаты на спавн что пока на сцене
    if (objects.Length < enemyCount)                                                //Если их меньше чем ожидаем на этот момент потспавним еще немного
    {
        // The timer restarts only after a spawn. With a full scene, Spawn runs every frame and
        // refills as soon as an enemy is gone.
        lastSpawnTime = Time.time;
        // One enemy per call, so refilling from zero to five takes four more 2-second waits.
        var go = ObjectsPool.Spawn(Objectman[indexSpawn], RandomCircle(_center, _radius, _height), Quaternion.identity);
        go.tag = Tag;
        indexSpawn = Random.Range(0, Objectman.Length);
    }
}

Vector3 RandomCircle(Vector3 center, float radius, float height)
{
    float ang = UnityEngine.Random.value * 360;
    Vector3 pos;
    // An angle of 90 gives x = 500, z ≈ 0. y lands between 100 and 400.
    pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
    pos.y = center.y + UnityEngine.Random.Range(0.0f, height);
    pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
    return pos;
}

}
