/// <summary>
/// Identifies a registered mission. The numeric value is the slot in Missions.MissionsById (so it
/// must stay below 256), the key of the saved mission status and the id written into saves. 0, the
/// default, is never a valid mission.
/// </summary>
public enum MissionID
{
    C101 = 1,
    C102 = 2,
    C111 = 3,
    C112 = 4,
    C113 = 5,
    C121 = 6,
    C122 = 7,
    C123 = 8,
    DEPRECATED_C131 = 9,
    C132 = 10,
    C133 = 11,

    C211A = 12,
    C212A = 13,
    C213A = 14,
    C221 = 15,
    C222 = 16,
    C223 = 17,
    C232 = 18,
    C233 = 19,
    C241 = 20,
    C242 = 21,
    C243 = 22,
    C251 = 23,
    C252 = 24,
    C253 = 25,

    C311A = 26,
    C312A = 27,
    C313A = 28,
    C321 = 29,
    C322 = 30,
    C323 = 31,
    C331 = 32,
    C332 = 33,
    C333 = 34,
    C341 = 35,
    C342 = 36,
    C343 = 37,
    C351 = 38,

    T_Move = 39,
    T_Attack = 40,
    T_MoveAndAttack = 41,
    T_MoveInfantry = 42,
    T_RulerTool = 43,
    T_MoveHelicopter = 44,
    T_Airstrikes = 45,
    T_ControlPoints = 46,
    T_Camouflage = 47,

    Z101_SkirmishPlaceholder = 48,
    Z102_AnimationTestMission = 49,
}
