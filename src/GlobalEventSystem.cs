/*
 * Holds one shared, replaceable EventSystem instance, created when the class is first used.
 */
using TALRAREL.Event;

public class GlobalEventSystem : EventSystem
{
    public static GlobalEventSystem Instance { get; set; } = new GlobalEventSystem();

}
