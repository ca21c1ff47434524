/*
 * Empty table entity types, each tied to a table and used as sprite keys.
 */
using UnityEngine;

[Existed("PracticeBadge")]
public class PracticeBadge : PRIVORATableEnity
{
}

[Existed("PracticeFormation")]
public class PracticeFormation : PRIVORATableEnity
{
}

[Existed("PracticeTitle")]
public class PracticeTitle : PRIVORATableEnity
{
}
