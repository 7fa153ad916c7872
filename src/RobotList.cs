/*
 * Lazily created global registry of robots per team, indexed by the Team enum value. RobotMember
 * adds itself on Start and removes itself in Die, and RobotAI reads the enemy lists from here.
 */
using System.Collections.Generic;

public class RobotList
{
    private static RobotList instance;
    /// <summary>
    /// There are eight slots, so Team values must be 0..7. GetMembers returns the live list itself,
    /// not a copy.
    /// </summary>
    private List<RobotMember>[] teams = new List<RobotMember>[8];


    public static RobotList Instance()
    {
        if (instance == null)
        {
            instance = new RobotList();
            for (int i = 0; i < instance.teams.Length; ++i)
            {
                instance.teams[i] = new List<RobotMember>();
            }
        }
        return instance;
    }

    public void Add(Team team, RobotMember member)
    {
        teams[(int)team].Add(member);
    }

    public void Del(Team team, RobotMember member)
    {
        teams[(int)team].Remove(member);
    }

    public List<RobotMember> GetMembers(Team team)
    {
        return teams[(int)team];
    }
}
