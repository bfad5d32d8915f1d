function Find-WoWInstall
{
    param([string[]] $Root = (Get-WoWDrive))

    foreach ($drive in $Root)
    {
        foreach ($folder in 'Program Files (x86)\World of Warcraft', 'World of Warcraft')
        {
            Get-ChildItem -LiteralPath (Join-Path $drive $folder) -Directory -Filter '_*_' -ErrorAction SilentlyContinue |
                Where-Object { Test-Path -LiteralPath (Join-Path $_.FullName 'WTF') -PathType Container } |
                ForEach-Object { $_.FullName }
        }
    }
}
