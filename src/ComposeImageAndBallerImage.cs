/// <summary>
/// Declares four empty classes, none of which has members.
/// </summary>
public class ComposeImage
{
}

public class ComposeBallerImage
{
}

public class ComposeYear
{


}

public class CardNew
{
}
