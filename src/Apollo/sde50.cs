/*
 * Wraps short numeric handles in two value types, WorkArea and OrderNumber, so callers pass typed
 * ids instead of raw numbers. Both compare and hash by the stored id alone, and every other
 * operation is forwarded to static methods of sde50, which produce or consume the handles. Outside
 * code obtains a WorkArea only from sde50 results or an alias cast, while OrderNumber converts
 * implicitly from any short.
 */
using System;
using System.Windows.Forms;

namespace Apollo
{
	/// <summary>
	/// Work area identifier
	/// </summary>
	public struct WorkArea
	{
		private short id;
		private WorkArea( short id ) { this.id = id; }
		/// <summary>
		/// Assigning to this replaces the whole struct with the handle sde50 returns, so the id
		/// comes from that call.
		/// </summary>
		public WorkArea(string name, string alias, RDEType rdeType, short numFields) { this = sde50.CreateNew(name, alias, rdeType, numFields); }
		public WorkArea(string filename, string alias, OpenMode openMode, RDEType rdeType) { this = sde50.Use(filename, alias, openMode, rdeType); }
		public override bool Equals(object obj) { return obj is WorkArea && this.id == ((WorkArea)obj).id; }
		/// <summary>
		/// Hashing the id keeps equal handles hashing alike.
		/// </summary>
		public override int GetHashCode() { return id; }
		public static bool operator ==(WorkArea a1, WorkArea a2) { return a1.id == a2.id; }
		public static bool operator !=(WorkArea a1, WorkArea a2) { return a1.id != a2.id; }
		/// <summary>
		/// Both conversions are explicit because each calls into sde50 rather than copying a value.
		/// </summary>
		public static explicit operator WorkArea(string alias) { return sde50.WorkArea(alias); }
		public static explicit operator string(WorkArea wa) { return wa.Alias; }
		public string Alias { get { return sde50.Alias(this); } }
		public WorkArea Select() { return sde50.sx_Select(this); }
		/// <summary>
		/// Default(WorkArea) also holds id 0, so it compares equal to Zero.
		/// </summary>
		public readonly static WorkArea Zero = new WorkArea( 0 );
	}

	/// <summary>
	/// Index order
	/// </summary>
	public struct OrderNumber
	{
		private short id;
		private OrderNumber( short id ) { this.id = id; }
		/// <summary>
		/// Lets a short such as 3 be passed wherever an OrderNumber is expected.
		/// </summary>
		public static implicit operator OrderNumber(short id) { return new OrderNumber( id ); }
		public override bool Equals(object obj) { return obj is OrderNumber && this.id == ((OrderNumber)obj).id; }
		public override int GetHashCode() { return id; }
		public static bool operator ==(OrderNumber a1, OrderNumber a2) { return a1.id == a2.id; }
		public static bool operator !=(OrderNumber a1, OrderNumber a2) { return a1.id != a2.id; }
		public static OrderNumber NewIndex(string filename, string expr, IndexOption option, Order descend, string condition) { return sde50.Index(filename, expr, option, descend, condition); }
		public static OrderNumber OpenIndex(string filename) { return sde50.IndexOpen(filename); }
		public static OrderNumber Current { get { return sde50.IndexOrd(); } }
		public static OrderNumber NewTag(string filename, string tagName, string expr, IndexOption option, Order descend, string condition) { return sde50.IndexTag(filename, tagName, expr, option, descend, condition); }
		public readonly static OrderNumber Zero = new OrderNumber( 0 );
	}
}
