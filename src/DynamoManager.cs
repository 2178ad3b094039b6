using Amazon.DynamoDBv2;

/// <summary>
/// Owns the DynamoDB client that DynamoObject reads and writes its tables through.
/// </summary>
public class DynamoManager : Singleton<DynamoManager>
{
	public AmazonDynamoDBClient Client;

	public override void Awake()
	{
		base.Awake();

		Client = new AmazonDynamoDBClient();
	}
}
