namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// The kind of model item a mapping describes.
    /// </summary>
    public enum MappingType
    {
        Class,
        Property,
        Identifier,
        DynamicEnumerator,
        Relation,
        RootRelation,
        RelatedCollection,
        PrimaryRelatedCollection,
        RelatedDictionary,
        Method
    }
}
