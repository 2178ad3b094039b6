// Stand-in for the AWS SDK for Unity (Amazon.Runtime and the DynamoDB client): tables live in memory and
// the callback-style calls answer on the next frame, as the SDK answers later on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;

namespace Amazon.Runtime
{
	public class AmazonWebServiceRequest
	{
	}

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public TRequest Request { get; internal set; }
		public TResponse Response { get; internal set; }
		public Exception Exception { get; internal set; }
	}

	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> result);

	/// <summary>
	/// Equality here is by reference, with no == or Equals override, so new ReturnValue("ALL_NEW")
	/// does not match ALL_NEW; the SDK's ConstantClass compares by Value.
	/// </summary>
	public class ConstantClass
	{
		public string Value { get; private set; }

		protected ConstantClass(string value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return Value;
		}
	}
}

namespace Amazon.DynamoDBv2
{
	public class ReturnValue : ConstantClass
	{
		/// <summary>
		/// Only ALL_NEW exists in this stub; the SDK also defines NONE, ALL_OLD, UPDATED_OLD and
		/// UPDATED_NEW.
		/// </summary>
		public static readonly ReturnValue ALL_NEW = new ReturnValue("ALL_NEW");

		public ReturnValue(string value) : base(value)
		{
		}
	}

	public class AmazonDynamoDBClient
	{
		/// <summary>Every table by name: its items, each a map of attribute name to value. Shared by all
		/// clients, so the host or a test can create the tables and put items in beforehand.</summary>
		public static readonly Dictionary<string, List<Dictionary<string, AttributeValue>>> Tables = new Dictionary<string, List<Dictionary<string, AttributeValue>>>();

		/// <summary>The item matching every key attribute (a copy); Item is empty when there is none.</summary>
		public void GetItemAsync(string tableName, Dictionary<string, AttributeValue> key, AmazonServiceCallback<GetItemRequest, GetItemResponse> callback)
		{
			GetItemRequest request = new GetItemRequest { TableName = tableName, Key = key };
			if (!Tables.ContainsKey(tableName))
			{
				answer(callback, request, null, missing(tableName));
				return;
			}
			Dictionary<string, AttributeValue> item = find(tableName, key);
			answer(callback, request, new GetItemResponse { Item = item == null ? new Dictionary<string, AttributeValue>() : copy(item) }, null);
		}

		/// <summary>Applies an UpdateExpression "SET a = :a, b = :b" to the item with the key, creating it if
		/// missing; Attributes holds the whole new item when ReturnValues is ALL_NEW.</summary>
		public void UpdateItemAsync(UpdateItemRequest request, AmazonServiceCallback<UpdateItemRequest, UpdateItemResponse> callback)
		{
			if (!Tables.ContainsKey(request.TableName))
			{
				answer(callback, request, null, missing(request.TableName));
				return;
			}
			Dictionary<string, AttributeValue> values = new Dictionary<string, AttributeValue>();
			string expression = (request.UpdateExpression ?? "").Trim();
			// Only a SET clause of name = :placeholder pairs is understood, though DynamoDB
			// accepts all of the following. Here REMOVE, ADD and DELETE clauses fail, #name
			// placeholders are stored as literal attribute names, and arithmetic or functions
			// fail.
			if (!expression.StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
			{
				answer(callback, request, null, new Exception("Invalid UpdateExpression: " + expression));
				return;
			}
			foreach (string assignment in expression.Substring(4).Split(','))
			{
				string[] parts = assignment.Split('=');
				AttributeValue value = null;
				if (parts.Length != 2 || request.ExpressionAttributeValues == null || !request.ExpressionAttributeValues.TryGetValue(parts[1].Trim(), out value))
				{
					answer(callback, request, null, new Exception("Invalid UpdateExpression: " + assignment.Trim()));
					return;
				}
				values[parts[0].Trim()] = value;
			}
			Dictionary<string, AttributeValue> item = find(request.TableName, request.Key);
			if (item == null)
			{
				item = copy(request.Key);
				Tables[request.TableName].Add(item);
			}
			foreach (KeyValuePair<string, AttributeValue> pair in values)
				item[pair.Key] = pair.Value.copy();
			Dictionary<string, AttributeValue> attributes = request.ReturnValues == ReturnValue.ALL_NEW ? copy(item) : new Dictionary<string, AttributeValue>();
			answer(callback, request, new UpdateItemResponse { Attributes = attributes }, null);
		}

		/// <summary>A table nobody has put in Tables does not exist, and calls on it fail.</summary>
		private static Exception missing(string tableName)
		{
			// A plain Exception carrying the service's wording; the SDK raises a
			// ResourceNotFoundException instead.
			return new Exception("Requested resource not found: Table: " + tableName + " not found");
		}

		private static Dictionary<string, AttributeValue> find(string tableName, Dictionary<string, AttributeValue> key)
		{
			return Tables[tableName].FirstOrDefault(item => key.All(k => item.ContainsKey(k.Key) && item[k.Key].sameAs(k.Value)));
		}

		private static Dictionary<string, AttributeValue> copy(Dictionary<string, AttributeValue> item)
		{
			return item.ToDictionary(pair => pair.Key, pair => pair.Value.copy());
		}

		private static void answer<TRequest, TResponse>(AmazonServiceCallback<TRequest, TResponse> callback, TRequest request, TResponse response, Exception exception)
		{
			AmazonServiceResult<TRequest, TResponse> result = new AmazonServiceResult<TRequest, TResponse> { Request = request, Response = response, Exception = exception };
			Action once = null;
			once = () =>
			{
				UnityEngine.EngineHost.onFrame -= once;
				if (callback != null)
					callback(result);
			};
			UnityEngine.EngineHost.onFrame += once;
		}
	}
}

namespace Amazon.DynamoDBv2.Model
{
	public class AttributeValue
	{
		public string S { get; set; }
		public string N { get; set; }
		public List<string> SS { get; set; } = new List<string>();

		public AttributeValue()
		{
		}

		public AttributeValue(string s)
		{
			S = s;
		}

		public bool IsSetSS()
		{
			return SS != null && SS.Count > 0;
		}

		internal AttributeValue copy()
		{
			return new AttributeValue { S = S, N = N, SS = SS == null ? null : new List<string>(SS) };
		}

		internal bool sameAs(AttributeValue other)
		{
			return S == other.S && N == other.N && (SS ?? new List<string>()).SequenceEqual(other.SS ?? new List<string>());
		}

		public override string ToString()
		{
			if (IsSetSS())
				return "{SS: [" + string.Join(", ", SS) + "]}";
			return N != null ? "{N: " + N + "}" : "{S: " + S + "}";
		}
	}

	public class GetItemRequest : AmazonWebServiceRequest
	{
		public string TableName { get; set; }
		public Dictionary<string, AttributeValue> Key { get; set; }
	}

	public class GetItemResponse
	{
		public Dictionary<string, AttributeValue> Item { get; set; }
	}

	public class UpdateItemRequest : AmazonWebServiceRequest
	{
		public string TableName { get; set; }
		public Dictionary<string, AttributeValue> Key { get; set; }
		public Amazon.DynamoDBv2.ReturnValue ReturnValues { get; set; }
		public string UpdateExpression { get; set; }
		public Dictionary<string, AttributeValue> ExpressionAttributeValues { get; set; }

		public override string ToString()
		{
			return "UpdateItem " + TableName + " key " + show(Key) + " " + UpdateExpression + " values " + show(ExpressionAttributeValues) + " return " + ReturnValues;
		}

		private static string show(Dictionary<string, AttributeValue> values)
		{
			return values == null ? "{}" : "{" + string.Join(", ", values.Select(pair => pair.Key + ": " + pair.Value)) + "}";
		}
	}

	public class UpdateItemResponse
	{
		public Dictionary<string, AttributeValue> Attributes { get; set; }
	}
}
