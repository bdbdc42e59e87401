using UnityEngine;

public enum Pronoun_Subjective
{
    She,
    They,
    He
}

public enum Pronoun_Objective
{
    Her,
    Them,
    Him
}

public enum Gender
{
    Cis_Woman,
    Trans_Woman,
    Non_Binary,
    Genderfluid,
    Trans_Man,
    Cis_Man
}

public enum Sexuality
{
    Straight,
    Gay_Lesbian,
    Bi_Pan,
    Ace
}

//OBviously more possiblities, but doing this as a proof of concept. Can be expanded upon if needbe
public enum RelationshipType
{
    Monogomous,
    Aro,
    Polyamourous
}
