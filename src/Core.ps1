function Backup-WoWInstall
{
    param([string] $Path, [string] $Destination)

    New-Item -ItemType Directory -Path $Destination -Force | Out-Null
    $version = (Split-Path $Path -Leaf).Replace('_', '')
    $zip = Join-Path $Destination ('{0}-{1:yyyyMMdd-HHmmss}.zip' -f $version, (Get-Date))
    $folders = (Join-Path $Path 'WTF'), (Join-Path $Path 'Interface') | Where-Object { Test-Path -LiteralPath $_ }
    Compress-Archive -LiteralPath $folders -DestinationPath $zip
    $zip
}
