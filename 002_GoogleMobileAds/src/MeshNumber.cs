using UnityEngine;

/// <summary>
/// Displays an integer as one mesh per digit under child pivots; the value is applied on the next
/// Update after SetNumber, not immediately.
/// </summary>
public class MeshNumber : MonoBehaviour 
{
    public Mesh Prefix;                 // Optional mesh shown before the digits
    public Mesh[]   Numbers = new Mesh[10];     // Meshes for the digits 0-9
    public bool ReverseDirection;       // Lay out the digits in the opposite direction

    public int  MaxDigits = 1;          // # of digits to display
    
    public Vector3  Scale = Vector3.one;    // Scale for digits
    public float    Spacing = 0.1f;     // Space Between

    public Material Material;           // Material for digits

    public Vector3  MeshRotation = Vector3.zero;  // Rotation of digit
    
    private enum ALIGNMENT { CENTER, LEFT };
    [SerializeField]
    private ALIGNMENT   _alignment;

    private enum AXIS { X, Y, Z };
    [SerializeField]
    private AXIS        _translationAxis;

    private GameObject[]    _digits;        // Pivot for each digit
    private MeshFilter[]    _meshFilters;   // Mesh filters for each digit
    
    [SerializeField]
    private int     _value;                 // Value to display
    
    private bool    _set;               // Value needs to be applied

    private enum STATE { LIMBO, READY };
    private STATE   _state;
    // Use this for initialization
    void Start () 
    {
        // MaxDigits is read once here; changing it later does not resize the pivot arrays.
        _digits     = new GameObject[MaxDigits];
        _meshFilters = new MeshFilter[MaxDigits];
        for(int i = 0; i < MaxDigits; i++)
        {
            _digits[i] = new GameObject(string.Empty + i);
            _digits[i].layer = gameObject.layer;
            _meshFilters[i] = _digits[i].AddComponent<MeshFilter>();
            _digits[i].AddComponent<MeshRenderer>().sharedMaterial = Material;
            _digits[i].transform.position = transform.position;
            _digits[i].transform.rotation = transform.rotation;
            _digits[i].transform.localScale = Scale;
            _digits[i].transform.parent = gameObject.transform;
            // This overwrites the rotation set above, so MeshRotation is a world rotation, not one
            // relative to this object.
            _digits[i].transform.rotation = Quaternion.Euler(MeshRotation);
        }

        // Set the ready flag so if I'm waiting
        _state  = STATE.READY;
        // Forces a first layout so a value set before Start is still shown.
        _set    = true;
    }

    // Update is called once per frame
    void Update () 
    {
        switch(_state)
        {
            case STATE.LIMBO:
                break;

            case STATE.READY:
                if(_set == true)
                {
                    _set    = false;
                    Set();
                }
                break;
        }
    }

    /// <summary>
    /// Calls are deferred, so several calls in one frame cost one layout with the last value.
    /// </summary>
    public void SetNumber ( int number )
    {
        _value = number;
        _set = true;
    }

    private void Set ()
    {
        // The sign is dropped, so -42 shows as "42"; digits beyond MaxDigits are never shown.
        string  strValue    = Mathf.Abs(_value).ToString();
        float   offset      = 0f;
        float   delta       = 0f;
    	float   total       = 0f;
    	float   adjust      = 0f;
    	int     numAssigned = 0;
    	// When a Prefix is set it takes slot 0, leaving MaxDigits - 1 slots for digits.
    	for(int i = 0; i < MaxDigits; i++)
    	{
			// If the digit for this pivot is not disabled
			if(numAssigned < strValue.Length)
			{
				// Assign the mesh
				if(Prefix != null && i == 0)
                {
    				_meshFilters[i].sharedMesh	= Prefix;
    				// Assigning .mesh after sharedMesh makes Unity instantiate a copy of the
    				// prefix mesh for this filter.
    				_meshFilters[i].mesh        = Prefix;
                }
    			else
    			{
    				// Subtracting 48 maps the ASCII character '0'..'9' to index 0..9, so Numbers
    				// must hold all ten meshes.
    				_meshFilters[i].sharedMesh	= Numbers[strValue[numAssigned]-48];
    				numAssigned++;
    			}

				// Position pivot
				_digits[i].transform.localPosition = Vector3.zero;
				switch(_translationAxis)
				{
					case AXIS.X:
						// Each pivot moves by the widths plus Spacing of the digits before it, scaled;
						// offset is then set to this digit's.
						_digits[i].transform.Translate(delta*Scale.x,0,0);
						// Spacing is added unscaled and later multiplied by Scale, so it is in
						// mesh units.
						offset = _meshFilters[i].sharedMesh.bounds.size.x + Spacing;
						break;

					case AXIS.Y:
						_digits[i].transform.Translate(0,delta*Scale.y,0);
						offset = _meshFilters[i].sharedMesh.bounds.size.y + Spacing;
						break;
						
					case AXIS.Z:
						_digits[i].transform.Translate(0,0,delta*Scale.z);
						offset = _meshFilters[i].sharedMesh.bounds.size.z + Spacing;
						break;
				}

				// Adjust for pop down
				if(ReverseDirection == true)
            		delta -= offset;
            	else
            		delta += offset;

    			// Sum of widths plus gaps; e.g. two digits of width 1 with Spacing 0.1 give total
    			// 2.2.
    			total    += offset;
			}
			// Hide the extra rows
			else
			{
				// Unused pivots get no mesh, so they render nothing.
				_meshFilters[i].sharedMesh = null;
			}
    	}

    	// Adjust
    	if(_alignment == ALIGNMENT.CENTER)
    	{
            // Drops the last digit's trailing width, leaving the span between first and last
            // pivots; 2.2 becomes 1.1, shifted by 0.55.
            total -= offset;
            switch(_translationAxis)
            {
                case AXIS.X:
        		    adjust	= (total/2) * Scale.x;
                    break;

                case AXIS.Y:
                    adjust  = (total/2) * Scale.y;
                    break;
                    
                case AXIS.Z:
                    adjust  = (total/2) * Scale.z;
                    break;
            }
    		// Centring shifts against the layout direction, by half the span.
    		if(ReverseDirection != true)
    			adjust = -adjust;

			// Adjust position
	    	for(int i = 0; i < MaxDigits; i++)
	    	{
				switch(_translationAxis)
				{
					case AXIS.X:
						_digits[i].transform.Translate(adjust,0,0);
						break;

					case AXIS.Y:
						_digits[i].transform.Translate(0,adjust,0);
						break;
						
					case AXIS.Z:
						_digits[i].transform.Translate(0,0,adjust);
						break;
				}
	    	}
    	}
    }



}
