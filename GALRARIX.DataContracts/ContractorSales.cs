/*
 * Holds four monetary totals for one contractor as a plain record, with no logic or checks beyond
 * storing what is set. The same values are exposed to protobuf-net by tag number, to
 * DataContractSerializer by name and order, and to [Serializable]-based formatters through the
 * private fields.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
  [Serializable]
  [ProtoContract(Name = "ContractorSales", UseProtoMembersOnly = true)]
  [DataContract(Name = "ContractorSales", Namespace = "http://brinonex.org")]
  public class ContractorSales
  {
    /// <summary>
    /// The backing fields are hidden from the debugger, so inspect the public properties instead;
    /// field-based formatters still read them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double invoiceSum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double paidBillSum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double providedServicesSum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double providedGoodsSum;

    /// <summary>
    /// Tags 1 to 4 identify the values on the wire, so renumbering them breaks the reading of data
    /// already written.
    /// </summary>
    [ProtoMember(1)]
    [DataMember(Name = "InvoiceSum", Order = 1)]
    public double InvoiceSum
    {
      get
      {
        return invoiceSum;
      }
      set
      {
        invoiceSum = value;
      }
    }

    [ProtoMember(2)]
    [DataMember(Name = "PaidBillSum", Order = 2)]
    public double PaidBillSum
    {
      get
      {
        return paidBillSum;
      }
      set
      {
        paidBillSum = value;
      }
    }

    [ProtoMember(3)]
    [DataMember(Name = "ProvidedServicesSum", Order = 3)]
    public double ProvidedServicesSum
    {
      get
      {
        return providedServicesSum;
      }
      set
      {
        providedServicesSum = value;
      }
    }

    [ProtoMember(4)]
    [DataMember(Name = "ProvidedGoodsSum", Order = 4)]
    public double ProvidedGoodsSum
    {
      get
      {
        return providedGoodsSum;
      }
      set
      {
        providedGoodsSum = value;
      }
    }
  }
}
