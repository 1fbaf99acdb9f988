using UnityEngine;
using telrira.store;

public class SpawnerManager : MonoBehaviour
{
    [Header("Spawner Configuration")]
    private DifficultyLevel difficultyLevel = DifficultyLevel.Medium;

    public GameObject[] spawners;

    float timeSinceLastSpawn = 0;

    int initialTanks;

    [Header("Prefab Options")]
    public Grit gritPrefab;
    public Max maxPrefab;
    public Sami samiPrefab;
    public Lash lashPrefab;
    public Sonja sonjaPrefab;
    public TankBoy tankBoyPrefab;

    /// <summary>
    /// Falls back to Medium when no level settings were initialized.
    /// </summary>
    void Awake()
    {
        if(LevelSettings.IsInitialized) 
            difficultyLevel = LevelSettings.Difficulty;
        else 
            difficultyLevel = DifficultyLevel.Medium;
    }

    void Start()
    {
        initialTanks = GetDifficultySpawnInit();
    }

    void Update()
    {
        timeSinceLastSpawn += Time.deltaTime;
        
        // The opening wave spawns one tank per second until the initial count runs out; each spawn
        // resets the timer.
        if(initialTanks > 0 && timeSinceLastSpawn > 1)
        {
            Spawn();
            initialTanks--;
            timeSinceLastSpawn = 0;
        }

        // Subtracting instead of zeroing keeps any overshoot, so the average interval stays fixed.
        if(timeSinceLastSpawn > GetDifficultySpawnTime())
        {
            timeSinceLastSpawn -= GetDifficultySpawnTime();
            Spawn();
        }
    }

    /// <summary>
    /// Retorna o tempo por spawn do inimigo.
    /// </summary>
    /// <returns> O tempo de espera </returns>
    private float GetDifficultySpawnTime()
    {
        // Any unlisted difficulty gives zero, which would spawn every frame.
        float avgSpawn = 0;

        switch (difficultyLevel)
        {
            case DifficultyLevel.Easy: avgSpawn = 45f; break;
            case DifficultyLevel.Medium: avgSpawn = 30f; break;
            case DifficultyLevel.Hard: avgSpawn = 15f; break;
        }

        return avgSpawn;
    }

    private int GetDifficultySpawnInit()
    {
        int qtdInitialSpawn = 0;

        switch (difficultyLevel)
        {
            case DifficultyLevel.Easy: qtdInitialSpawn = 3; break;
            case DifficultyLevel.Medium: qtdInitialSpawn = 4; break;
            case DifficultyLevel.Hard: qtdInitialSpawn = 5; break;
        }

        return qtdInitialSpawn;
    }

    private BaseEnemy NextSpawn()
    {
        int[] weightSpawn = new int[6];

        BaseEnemy[] listSpawn = { gritPrefab, maxPrefab, samiPrefab, lashPrefab, sonjaPrefab, tankBoyPrefab };

        switch(difficultyLevel)
        {
            case DifficultyLevel.Easy: 
            {
                weightSpawn[0] = 0;   //Grit     0
                weightSpawn[1] = 4;   //Max      4
                weightSpawn[2] = 2;   //Sami     2
                weightSpawn[3] = 1;   //Lash     1
                weightSpawn[4] = 0;   //Sonja    0
                weightSpawn[5] = 4;   //TankBoy  4
            } break;

            case DifficultyLevel.Medium:
            {
                weightSpawn[0] = 1;   //Grit     1
                weightSpawn[1] = 3;   //Max      3
                weightSpawn[2] = 3;   //Sami     3
                weightSpawn[3] = 1;   //Lash     1
                weightSpawn[4] = 1;   //Sonja    1
                weightSpawn[5] = 2;   //TankBoy  2
            }break;

            case DifficultyLevel.Hard:
            {
                weightSpawn[0] = 2;   //Grit     2
                weightSpawn[1] = 2;   //Max      2
                weightSpawn[2] = 2;   //Sami     2
                weightSpawn[3] = 2;   //Lash     2
                weightSpawn[4] = 3;   //Sonja    3
                weightSpawn[5] = 0;   //TankBoy  0
            }break;
        }

        // The integer overload returns 0 to 9. The loop picks the first tank at which the running
        // total falls below zero, so a tank of weight zero is never drawn. For example, a Medium
        // roll of 5 minus 1 and 3 leaves 1, and minus 3 more gives Sami.
        float total = UnityEngine.Random.Range(0, 10);   

        for (int i = 0; i < listSpawn.Length; i++)
        {
            total -= weightSpawn[i];

            if(total < 0)
                return listSpawn[i];
        }

        // Reached only when the weights sum to no more than the roll; the last prefab is the
        // fallback.
        return listSpawn[listSpawn.Length - 1];
    }

    public void Spawn()
    {
        GameObject spawner = spawners[UnityEngine.Random.Range(0, spawners.Length)];

        Instantiate(NextSpawn(), spawner.transform.position, spawner.transform.rotation);
    }
}
