public enum CollectableTypeEnum
{
	Bonus,
	Spark
}
