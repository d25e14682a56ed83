/// <summary>
/// Graphics levels 0 to 2, INVALID 3; Level_12 aliases LOW at 0.
/// </summary>
public enum EGraphicLevel  
{  
    LOW = 0,  
    MIDDLE = 1,  
    HIGH = 2,  
    INVALID = 3,  
    Level_12 = LOW,  
}
