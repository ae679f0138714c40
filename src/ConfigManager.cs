/*
 * Singleton that holds the tank and task configuration assets.
 */
using UnityEngine;

public class ConfigManager : MonoSingleton<ConfigManager> {

    public TankConfig tankConfig;

    public TaskConfig taskConfig;
    

}
