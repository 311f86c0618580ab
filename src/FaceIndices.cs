/// <summary>
/// vu and vn refer to the uv and normal lists, which are indexed separately from the vertex list.
/// </summary>
public struct FaceIndices {   // A Face has three vertices (vi,vu,vn), each having an index   
	public int vi;             // The index of the vertex   
	public int vu;             // The index of the uv   
	public int vn;             // The index of the normal 
}
